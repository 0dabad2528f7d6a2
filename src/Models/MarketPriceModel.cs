/*
 * Carries one da_market_price row: a price for a show id.
 */
namespace IXDENIA.Models.Base
{
    public class MarketPriceModel
    {
        public string ShowId { get; set; }
        public decimal Price { get; set; }
    }
}
