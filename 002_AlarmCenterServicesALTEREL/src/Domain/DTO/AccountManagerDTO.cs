/*
 * Holds one manager's name and monthly count from a code 19 reply.
 */
namespace AlarmCenter.Services.ALTEREL.Domain.DTO
{
    class AccountManagerDTO
    {
        public string ACCOUNT_MANAGER { get; set; }
        public int MONTH_COUNT { get; set; }
    }
}
