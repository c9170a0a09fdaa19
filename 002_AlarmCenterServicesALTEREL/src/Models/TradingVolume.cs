using System;

namespace AlarmCenter.Services.ALTEREL.Models
{
    /// <summary>
    /// 交易数据
    /// </summary>
    public class TradingVolume
    {
        /// <summary>
        /// 统计日期
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// 值
        /// </summary>
        public Trade Value { get; set; }
    }
}
