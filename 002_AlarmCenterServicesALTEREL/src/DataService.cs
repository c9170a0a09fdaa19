using System.Collections.Generic;
using AlarmCenter.Services.Extensions;
using AlarmCenter.Services.ALTEREL.Domain.DTO;
using AlarmCenter.Services.ALTEREL.Interfaces;
using AlarmCenter.Services.ALTEREL.Models;
using System.ServiceModel;

namespace AlarmCenter.Services.ALTEREL
{
    /// <summary>
    /// 数据服务
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, MaxItemsInObjectGraph = int.MaxValue, IgnoreExtensionDataObject = true)]  
    [AlarmCenterServiceAttribute(typeof(IDataService))]
    public class DataService : IDataService
    {
        /// <summary>
        /// All sessions share one static helper, so the push threads it starts run once per
        /// process, not once per session.
        /// </summary>
        static IDataHelper _dataHelper = new TestHelper();

        /// <summary>
        /// 总交易数据
        /// </summary>
        /// <returns></returns>
        public TradeOfTotalDTO GetAllTrade()
        {
            // The first call of each Get method that feeds a push also starts that push loop in
            // the helper.
            return _dataHelper.AllTrade();
        }

        /// <summary>
        /// 购销交易数据
        /// </summary>
        /// <returns></returns>
        public TradeTypeDTO GetGouXiaoType()
        {
            // PasType, CmtType and SelfType draw random figures in TestHelper, like its other data.
            return _dataHelper.PasType();
        }

        /// <summary>
        /// 寄售交易数据
        /// </summary>
        /// <returns></returns>
        public TradeTypeDTO GetJiShouType()
        {
            return _dataHelper.CmtType();
        }

        /// <summary>
        /// 获取地图分布数据
        /// </summary>
        /// <returns></returns>
        public List<MapModel> GetMapData()
        {
            return _dataHelper.MapData();
        }

        /// <summary>
        /// 获取荐量大户排行榜数据
        /// </summary>
        /// <returns></returns>
        public List<AccountManager> GetRecommendRank()
        {
            return _dataHelper.RecommendRank();
        }

        /// <summary>
        /// 用户注册统计
        /// </summary>
        /// <returns></returns>
        public List<Registration> GetRegStatistic()
        {
            return _dataHelper.RegStatistic();
        }

        /// <summary>
        /// 获取今日推荐交易数据
        /// </summary>
        /// <returns></returns>
        public string GetTodayRecommend()
        {
            return _dataHelper.TodayRecommend();
        }

        /// <summary>
        /// 今日交易数据
        /// </summary>
        /// <returns></returns>
        public Trade GetTodayTrade()
        {
            return _dataHelper.TodayTrade();
        }

        /// <summary>
        /// 累计交易数据
        /// </summary>
        /// <returns></returns>
        public Trade GetTotalTrade()
        {
            return _dataHelper.TotalTrade();
        }

        /// <summary>
        /// Returns 20 daily points ending today.
        /// </summary>
        public List<TradingVolume> GetTradeOfDays()
        {
            return _dataHelper.TradeOfDays();
        }

        /// <summary>
        /// 交易按月数据
        /// </summary>
        /// <returns></returns>
        public List<TradingVolume> GetTradeOfMonths()
        {
            return _dataHelper.TradeOfMonths();
        }

        /// <summary>
        /// 交易方式对比统计
        /// </summary>
        /// <returns></returns>
        public List<TradeType> GetTradeTypes()
        {
            return _dataHelper.TradeTypes();
        }

        /// <summary>
        /// 按年交易数据
        /// </summary>
        /// <returns></returns>
        public Trade GetYearTrade()
        {
            return _dataHelper.YearTrade();
        }

        /// <summary>
        /// 自主挂牌交易统计
        /// </summary>
        /// <returns></returns>
        public TradeTypeDTO GetZiZhuType()
        {
            return _dataHelper.SelfType();
        }      
    }
}
