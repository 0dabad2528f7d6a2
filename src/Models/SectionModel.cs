/*
 * Carries one da_section row with its location, hall and section codes.
 */
namespace IXDENIA.Models.Base
{
    public class SectionModel
    {
        public string LocationCd { get; set; }
        public string HallCd { get; set; }
        public string SectionCd { get; set; }
        public string SectionName { get; set; }
    }
}
