/*
 * Holds the totals for one trade type, from code 21, 22 or 23.
 */
namespace AlarmCenter.Services.ALTEREL.Domain.DTO
{
    public class TradeTypeDTO
    {
        public float TOTAL_COUNT { get; set; }

        public float AMOUNT { get; set; }

        public float QUANTITY { get; set; }
    }
}
