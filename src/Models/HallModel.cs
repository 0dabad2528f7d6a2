/*
 * Carries one da_hall row that HallDAL.InsertHall writes.
 */
namespace IXDENIA.Models.Base
{
    public class HallModel
    {
        public string LocationCd { get; set; }
        public string HallCd { get; set; }
        public string HallName { get; set; }
    }
}
