/*
 * Holds one month's trade weight, price and count from code 12, keyed by the REG_MONTH text.
 */
namespace AlarmCenter.Services.ALTEREL.Domain.DTO
{
    class TradeOfMonthDTO
    {
        public float TRADE_WEIGHT { get; set; }
        public float TRADE_PRICE { get; set; }
        public float TRADE_COUNT { get; set; }
        public string REG_MONTH { get; set; }
    }
}
