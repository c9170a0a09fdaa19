/*
 * Holds day, month, last-month, year, last-year and all-time trade price, weight and count from a
 * code 10 reply, and DataEngine keeps the last one received. Only the day, year and all-time
 * groups feed the Trade results. AllTrade hands out the whole object.
 */
namespace AlarmCenter.Services.ALTEREL.Domain.DTO
{
    public class TradeOfTotalDTO
    {
        public float DAY_PRICE { get; set; }

        public float DAY_WEIGHT { get; set; }

        public float DAY_COUNT { get; set; }

        public float MONTH_PRICE { get; set; }

        public float LAST_YEAR_WEIGHT { get; set; }

        public float ALL_WEIGHT { get; set; }

        public float ALL_COUNT { get; set; }

        public float LAST_MONTH_WEIGHT { get; set; }

        public float LAST_YEAR_PRICE { get; set; }

        public float YEAR_PRICE { get; set; }

        public float MONTH_WEIGHT { get; set; }

        public float LAST_YEAR_COUNT { get; set; }

        public float YEAR_COUNT { get; set; }

        public float YEAR_WEIGHT { get; set; }

        public float MONTH_COUNT { get; set; }

        public float ALL_PRICE { get; set; }

        public float LAST_MONTH_PRICE { get; set; }

        public float LAST_MONTH_COUNT { get; set; }
    }
}
