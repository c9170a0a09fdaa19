namespace AlarmCenter.Services.ALTEREL.Models
{
    /// <summary>
    /// 交易方式对比统计模型
    /// </summary>
    public class TradeType
    {
        /// <summary>
        /// 交易方式名称
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// 交易量值
        /// </summary>
        public double Value { get; set; }
    }
}
