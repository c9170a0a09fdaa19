/*
 * Holds one static DataEngine shared by every Bootstrapper instance, exposes it as IDataHelper
 * through DataHelper, starts it in Start and disposes it when a Bootstrapper is disposed.
 */
using AlarmCenter.Services.Extensions;
using AlarmCenter.Services.ALTEREL.Domain;
using AlarmCenter.Services.ALTEREL.Interfaces;

namespace AlarmCenter.Services.ALTEREL
{
    /// <summary>
    /// 启动器
    /// </summary>
    public class Bootstrapper : DisposableObject
    {
        private static readonly DataEngine de = new DataEngine();

        public static IDataHelper DataHelper
        {
            get { return de; }
        }
        /// <summary>
        /// 启动数据处理服务
        /// </summary>
        [SetUp]
        public void Start()
        {
            de.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (de != null)
                {
                    // The engine is static, so disposing any one Bootstrapper disposes it for
                    // every caller of DataHelper.
                    de.Dispose();
                }
            }
        }
    }
}
