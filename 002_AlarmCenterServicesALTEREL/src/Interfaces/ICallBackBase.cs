/*
 * IDataDuplexService names this as its callback contract. Because of that, the host serves that
 * service over net.tcp, and the service calls these operations on each subscriber's channel to
 * push the dashboard's data.
 */
using System.Collections.Generic;
using System.ServiceModel;
using AlarmCenter.Services.ALTEREL.Domain.DTO;
using AlarmCenter.Services.ALTEREL.Models;

namespace AlarmCenter.Services.ALTEREL.Interfaces
{
    /// <summary>
    /// What a subscriber of IDataDuplexService is called with: a heartbeat and the pushes.
    /// </summary>
    public interface ICallBackBase
    {
        /// <summary>
        /// Every operation here is one-way, so the service sends the call and gets no reply or
        /// fault back from the subscriber's handler.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Heartbeat();

        [OperationContract(IsOneWay = true)]
        void UpdateTradeOfDays(List<TradingVolume> data);

        [OperationContract(IsOneWay = true)]
        void UpdateTradeOfMonths(List<TradingVolume> data);

        [OperationContract(IsOneWay = true)]
        void UpdateTodayRecommend(string data);

        [OperationContract(IsOneWay = true)]
        void UpdateRegStatistic(List<Registration> data);

        [OperationContract(IsOneWay = true)]
        void UpdateTradeTypes(List<TradeType> data);

        [OperationContract(IsOneWay = true)]
        void UpdateRecommendRank(List<AccountManager> data);

        [OperationContract(IsOneWay = true)]
        void UpdateMapData(List<MapModel> data);

        [OperationContract(IsOneWay = true)]
        void UpdateAllTrade(TradeOfTotalDTO data);
    }
}
