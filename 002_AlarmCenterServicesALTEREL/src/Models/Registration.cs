using System;

namespace AlarmCenter.Services.ALTEREL.Models
{
    /// <summary>
    /// 用户注册统计模型
    /// </summary>
    public class Registration
    {
        /// <summary>
        /// 统计日期
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// 注册量
        /// </summary>
        public double RegCount { get; set; }
    }
}
