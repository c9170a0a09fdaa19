namespace AlarmCenter.Services.ALTEREL.Models
{
    /// <summary>
    /// 地图分布模型
    /// </summary>
    public class MapModel
    {
        /// <summary>
        /// 省份名称
        /// </summary>
        public string ProvinceName { get; set; }

        /// <summary>
        /// 用户数
        /// </summary>
        public decimal UserNum { get; set; }

        /// <summary>
        /// 城市名称
        /// </summary>
        public string City { get; set; }
    }
}
