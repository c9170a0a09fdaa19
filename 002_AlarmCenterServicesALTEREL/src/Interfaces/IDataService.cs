/*
 * This is the request-reply counterpart of the duplex service, and each operation returns one
 * piece of dashboard data when asked. Its contract names no callback, so the host serves it over
 * BasicHttpBinding at the HTTP base address plus IDataService.
 */
using System.Collections.Generic;
using System.ServiceModel;
using AlarmCenter.Services.ALTEREL.Domain.DTO;
using AlarmCenter.Services.ALTEREL.Models;

namespace AlarmCenter.Services.ALTEREL.Interfaces
{
    /// <summary>
    /// 数据服务: the dashboard's data on request.
    /// </summary>
    [ServiceContract(Namespace = "http://www.quanetro.com")]
    public interface IDataService : IAlarmCenterServiceContract
    {
        /// <summary>
        /// No operation here carries CachingAttribute, so the host's CachingBehavior wraps none of
        /// them and every call reaches the implementation.
        /// </summary>
        [OperationContract]
        TradeOfTotalDTO GetAllTrade();

        [OperationContract]
        TradeTypeDTO GetGouXiaoType();

        [OperationContract]
        TradeTypeDTO GetJiShouType();

        [OperationContract]
        List<MapModel> GetMapData();

        [OperationContract]
        List<AccountManager> GetRecommendRank();

        [OperationContract]
        List<Registration> GetRegStatistic();

        [OperationContract]
        string GetTodayRecommend();

        [OperationContract]
        Trade GetTodayTrade();

        [OperationContract]
        Trade GetTotalTrade();

        [OperationContract]
        List<TradingVolume> GetTradeOfDays();

        [OperationContract]
        List<TradingVolume> GetTradeOfMonths();

        [OperationContract]
        List<TradeType> GetTradeTypes();

        [OperationContract]
        Trade GetYearTrade();

        [OperationContract]
        TradeTypeDTO GetZiZhuType();
    }
}
