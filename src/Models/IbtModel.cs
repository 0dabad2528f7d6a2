/*
 * Carries one da_ibt row that IbtDAL.InsertIbt writes.
 */
namespace IXDENIA.Models.Base
{
    public class IbtModel
    {
        public string LocationCd { get; set; }
        public string IbtCd { get; set; }
        public string IbtName { get; set; }
    }
}
