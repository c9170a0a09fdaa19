/*
 * Holds one day's registration total from a code 16 reply.
 */
namespace AlarmCenter.Services.ALTEREL.Domain.DTO
{
    class RegStatOfDayDTO
    {
        public string REG_DATE { get; set; }
        public int TOTAL_COUNT { get; set; }
    }
}
