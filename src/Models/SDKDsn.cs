/*
 * Holds one sdk_dsn row from SelectDsnDAL.GetBy; Port stays text, read with GetString.
 */
namespace IXDENIA.Models.Base
{
    public class SDKDsn
    {
        public string CinemaLinkId { get; set; }
        public string Host { get; set; }
        public string Port { get; set; }
        public string Database { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
    }
}
