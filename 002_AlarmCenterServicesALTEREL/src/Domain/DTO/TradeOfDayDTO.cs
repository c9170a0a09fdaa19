/*
 * Holds one day's trade weight, price and count from code 11, keyed by the REG_DAY text.
 */
namespace AlarmCenter.Services.ALTEREL.Domain.DTO
{
    class TradeOfDayDTO
    {
        public double TRADE_WEIGHT { get; set; }
        public double TRADE_PRICE { get; set; }
        public double TRADE_COUNT { get; set; }
        public string REG_DAY { get; set; }
    }
}
