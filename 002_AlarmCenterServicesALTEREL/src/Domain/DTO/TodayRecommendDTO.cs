/*
 * Pairs a manager with one customer number from a code 20 reply.
 */
namespace AlarmCenter.Services.ALTEREL.Domain.DTO
{
    class TodayRecommendDTO
    {
        public string ACCOUNT_MANAGER { get; set; }
        public string CUST_NO { get; set; }
    }
}
