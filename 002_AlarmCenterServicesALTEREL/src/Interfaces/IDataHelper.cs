/*
 * This is a plain interface with no service attributes, so the host never serves it. Its methods
 * return the same types that IDataService and ICallBackBase carry, from Trade totals to per-type
 * TradeTypeDTO values.
 */
using System.Collections.Generic;
using AlarmCenter.Services.ALTEREL.Domain.DTO;
using AlarmCenter.Services.ALTEREL.Models;

namespace AlarmCenter.Services.ALTEREL.Interfaces
{
    /// <summary>
    /// Source of the dashboard's trading data.
    /// </summary>
    public interface IDataHelper
    {
        Trade TodayTrade();

        Trade YearTrade();

        Trade TotalTrade();

        List<TradingVolume> TradeOfDays();

        List<TradingVolume> TradeOfMonths();

        List<Registration> RegStatistic();

        List<MapModel> MapData();

        List<AccountManager> RecommendRank();

        string TodayRecommend();

        List<TradeType> TradeTypes();

        TradeOfTotalDTO AllTrade();

        TradeTypeDTO PasType();

        TradeTypeDTO SelfType();

        TradeTypeDTO CmtType();
    }
}
