/*
 * Carries one da_show_detail_ibt row: a price per ibt code for a show.
 */
namespace IXDENIA.Models.Base
{
    public class ShowDetailIbtModel
    {
        public string ShowId { get; set; }
        public string IbtCd { get; set; }
        public decimal Price { get; set; }
    }
}
