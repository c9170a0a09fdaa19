namespace AlarmCenter.Services.ALTEREL.Models
{
    /// <summary>
    /// 账户经理
    /// </summary>
    public class AccountManager
    {
        /// <summary>
        /// 账户经理名字
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 发展二级用户数
        /// </summary>
        public int MonthCount { get; set; }

        /// <summary>
        /// 进度条数字
        /// </summary>
        public int Index { get; set; }
    }
}
