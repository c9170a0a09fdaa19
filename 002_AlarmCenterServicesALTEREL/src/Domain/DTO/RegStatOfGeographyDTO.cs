/*
 * Holds the registration total for one city and its province, from code 14.
 */
namespace AlarmCenter.Services.ALTEREL.Domain.DTO
{
    class RegStatOfGeographyDTO
    {
        public string CITY_CN { get; set; }
        public int TOTAL_COUNT { get; set; }
        public string PROVINCE_CN { get; set; }
    }
}
