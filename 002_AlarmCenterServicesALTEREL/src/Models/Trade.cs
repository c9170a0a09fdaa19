namespace AlarmCenter.Services.ALTEREL.Models
{
    /// <summary>
    /// 交易数据模型
    /// </summary>
    public class Trade
    {
        /// <summary>
        /// 交易笔数
        /// </summary>
        public double Count { get; set; }

        /// <summary>
        /// 交易重量
        /// </summary>
        public double Weight { get; set; }

        /// <summary>
        /// 交易金额
        /// </summary>
        public double Price { get; set; }
    }
}
