/*
 * Produces random test figures for every IDataHelper query and keeps clients updated for eight of
 * them by pushing fresh random sets. Each of the eight methods marked Synchronized starts one
 * background thread on its first call; that thread sleeps, builds a new data set and sends it
 * through ChannelManager.Instance, forever. The method itself returns a separately generated set
 * to the caller. Synchronized locks on this instance, so these eight methods exclude one another
 * and each thread field is checked and set once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using AlarmCenter.Services.ALTEREL.Domain.DTO;
using AlarmCenter.Services.ALTEREL.Interfaces;
using AlarmCenter.Services.ALTEREL.Models;

namespace AlarmCenter.Services.ALTEREL
{
    /// <summary>
    /// 测试数据辅助类
    /// </summary>
    internal class TestHelper : IDataHelper
    {
        /// <summary>
        /// Each thread field stays null until its method's first call and is only read or set
        /// inside that Synchronized method, which is what makes the start happen once per
        /// TestHelper.
        /// </summary>
        System.Threading.Thread daysThread;
        System.Threading.Thread monthsThread;
        System.Threading.Thread regThread;
        System.Threading.Thread rankThread;
        System.Threading.Thread recThread;
        System.Threading.Thread typeThread;
        System.Threading.Thread mapThread;
        System.Threading.Thread allThread;

        /// <summary>
        /// Seeded from a new Guid so separate processes produce different sequences. Each push
        /// thread and request thread draws from a Random of its own, as Random is not thread-safe.
        /// </summary>
        readonly System.Threading.ThreadLocal<Random> changeData = new System.Threading.ThreadLocal<Random>(() => new Random(Guid.NewGuid().GetHashCode()));

        /// <summary>
        /// Returns the calling thread's own Random, created on that thread's first use.
        /// </summary>
        Random ChangeData => changeData.Value;

        TradeType GetTradeType(string typeName)
        {
            // Next(50, 100) excludes the upper bound, so Value ranges over 50 to 99.
            return new TradeType { TypeName = typeName, Value = ChangeData.Next(50, 100) };
        }

        public Trade TodayTrade()
        {
            // Ranges, upper bounds excluded: Count 1 to 99, Weight 500 to 9999, Price 1000 to
            // 9999; each call draws three new numbers.
            return new Trade { Count = ChangeData.Next(1, 100), Weight = ChangeData.Next(500, 10000), Price = ChangeData.Next(1000, 10000) };
        }

        public Trade YearTrade()
        {
            // Year and total figures are drawn exactly like today's, from the same ranges.
            return TodayTrade();
        }

        public Trade TotalTrade()
        {
            return TodayTrade();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public List<TradingVolume> TradeOfDays()
        {
            // Each push loop starts on the first call only; later calls just return fresh data.
            // Calls are synchronized, so concurrent first calls start one loop.
            if (daysThread == null)
            {
                // These threads loop forever; they are background threads, so they end with the
                // process.
                daysThread = new System.Threading.Thread(() =>
                {
                    while (true)
                    {
                        // The sleep comes before the first push, so clients get the first update
                        // 10 s after this method was first called, then about every 10 s plus
                        // build time.
                        System.Threading.Thread.Sleep(10000);

                        ChannelManager.Instance.UpdateTradeOfDays(Trades());
                    }
                }) { IsBackground = true };

                daysThread.Start();
            }          

            return Trades();
        }

        private List<TradingVolume> Trades()
        {
            List<TradingVolume> trades = new List<TradingVolume>();

            // Starting 19 days back and adding i from 0 to 19 gives 20 consecutive dates ending
            // today: with i = 0 the entry is today minus 19 days, with i = 19 it is today.
            DateTime date = DateTime.Today.AddDays(-19);

            for (int i = 0; i < 20; i++)
            {
                // Count, Price and Weight each fall between 800 and 1199.
                trades.Add(new TradingVolume
                {
                    Date = date.AddDays(i).Date,
                    Value = new Trade { Count = ChangeData.Next(800, 1200), Price = ChangeData.Next(800, 1200), Weight = ChangeData.Next(800, 1200) }
                });
            }

            return trades;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public List<TradingVolume> TradeOfMonths()
        {
            if (monthsThread == null)
            {
                monthsThread = new System.Threading.Thread(() =>
                {
                    while (true)
                    {
                        System.Threading.Thread.Sleep(10000);

                        // Months reuse Trades(), so each pushed and returned entry is dated one
                        // day within the last 20 days.
                        ChannelManager.Instance.UpdateTradeOfMonths(Trades());
                    }
                }) { IsBackground = true };

                monthsThread.Start();
            }

            return Trades();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public List<Registration> RegStatistic()
        {
            if (regThread == null)
            {
                regThread = new System.Threading.Thread(() =>
                {
                    while (true)
                    {
                        System.Threading.Thread.Sleep(10000);

                        ChannelManager.Instance.UpdateRegStatistic(Reg());
                    }
                }) { IsBackground = true };

                regThread.Start();
            }

            return Reg();
        }

        public List<Registration> Reg()
        {
            List<Registration> reg = new List<Registration>();

            // Gives 30 daily entries from today minus 29 days through today, each RegCount between
            // 10 and 99.
            DateTime date = DateTime.Today.AddDays(-29);

            for (int i = 0; i < 30; i++)
            {
                reg.Add(new Registration
                {
                    Date = date.AddDays(i).Date,
                    RegCount = ChangeData.Next(10, 100)
                });
            }

            return reg;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public List<AccountManager> RecommendRank()
        {
            if (rankThread == null)
            {
                rankThread = new System.Threading.Thread(() =>
                {
                    while (true)
                    {
                        System.Threading.Thread.Sleep(10000);

                        ChannelManager.Instance.UpadetRecommendRank(Rank());
                    }
                }) { IsBackground = true };

                rankThread.Start();
            }

            return Rank();
        }

        private List<AccountManager> Rank()
        {
            List<AccountManager> rank = new List<AccountManager>();

            // The bound ChangeData.Next(5, 10) is drawn again at every check, so the list grows
            // until i reaches a fresh draw: i from 0 to 4 always passes, since every draw is at
            // least 5, and i = 9 never passes, since no draw exceeds 9, giving 5 to 9 entries.
            for (int i = 0; i < ChangeData.Next(5, 10); i++)
            {
                // Index is the 0-based position and names run name0, name1 and so on; MonthCount
                // lies between 0 and 19.
                rank.Add(new AccountManager { Index = i, Name = "name" + i, MonthCount = ChangeData.Next(0, 20) });
            }

            return rank;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public string TodayRecommend()
        {
            if (recThread == null)
            {
                recThread = new System.Threading.Thread(() =>
                {
                    while (true)
                    {
                        // This push runs every 20 s rather than every 10 s like the others.
                        System.Threading.Thread.Sleep(20000);

                        string ss = string.Empty;

                        foreach (var item in Rank().Select(s => s.Name).ToArray())
                        {
                            // Each manager's name is followed by a tab.
                            ss += item + "\t";
                        }

                        ChannelManager.Instance.UpdateTodayRecommend(ss);
                    }
                }) { IsBackground = true };

                recThread.Start();
            }


            // With five entries the result is name0, a tab, name1, a tab and so on up to name4 and
            // a trailing tab; it is built from a fresh Rank call, so its length may differ from
            // any pushed string.
            string ss2 = string.Empty;

            foreach (var item in Rank().Select(s => s.Name).ToArray())
            {
                ss2 += item + "\t";
            }           

            return ss2;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public List<TradeType> TradeTypes()
        {
            if (typeThread == null)
            {
                typeThread = new System.Threading.Thread(() =>
                {
                    while (true)
                    {
                        System.Threading.Thread.Sleep(10000);

                        ChannelManager.Instance.UpdateTradeTypes(TT());
                    }
                }) { IsBackground = true };

                typeThread.Start();
            }

            return TT();
        }

        private List<TradeType> TT()
        {
            // Always three entries in this order, each with its own Value between 50 and 99.
            return new List<TradeType>
            {
                GetTradeType("自主挂牌"), GetTradeType("寄售"), GetTradeType("购销")
            };
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public List<MapModel> MapData()
        {
            if (mapThread == null)
            {
                mapThread = new System.Threading.Thread(() =>
                {
                    while (true)
                    {
                        System.Threading.Thread.Sleep(10000);

                        // Pushed data has three provinces with UserNum between 1 and 99 and City
                        // left null.
                        ChannelManager.Instance.UpdateMapData(new List<MapModel>
                        {
                            new MapModel{ProvinceName="上海市",UserNum=ChangeData.Next(1,100)},
                            new MapModel{ProvinceName="黑龙江",UserNum=ChangeData.Next(1,100)},
                            new MapModel{ProvinceName="河南省",UserNum=ChangeData.Next(1,100)}
                        });
                    }
                }) { IsBackground = true };

                mapThread.Start();
            }

            // The reply to a call is fixed: two provinces with UserNum 10 and 1231 and no City;
            // only pushes carry random figures.
            return new List<MapModel>
            {
                new MapModel{ProvinceName="上海市",UserNum=10},
                new MapModel{ProvinceName="黑龙江",UserNum=1231}
            };
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TradeOfTotalDTO AllTrade()
        {
            if (allThread == null)
            {
                allThread = new System.Threading.Thread(() =>
                {
                    while (true)
                    {
                        System.Threading.Thread.Sleep(10000);

                        ChannelManager.Instance.UpdateAllTrade(All());
                    }
                }) { IsBackground = true };

                allThread.Start();
            }
            
            return All();

        }

        private TradeOfTotalDTO All(){
            // Next(1000) returns 0 to 999, so every total, monthly, yearly and daily figure lies
            // in that range, each drawn separately.
            return new TradeOfTotalDTO
            {
                ALL_COUNT = ChangeData.Next(1000),
                LAST_MONTH_COUNT = ChangeData.Next(1000),
                LAST_MONTH_PRICE = ChangeData.Next(1000),
                LAST_MONTH_WEIGHT = ChangeData.Next(1000),
                LAST_YEAR_COUNT = ChangeData.Next(1000),
                LAST_YEAR_PRICE = ChangeData.Next(1000),
                LAST_YEAR_WEIGHT = ChangeData.Next(1000),
                ALL_PRICE = ChangeData.Next(1000),
                ALL_WEIGHT = ChangeData.Next(1000),
                DAY_COUNT = ChangeData.Next(1000),
                DAY_PRICE = ChangeData.Next(1000),
                DAY_WEIGHT = ChangeData.Next(1000),
                MONTH_COUNT = ChangeData.Next(1000),
                MONTH_PRICE = ChangeData.Next(1000),
                YEAR_COUNT = ChangeData.Next(1000),
                MONTH_WEIGHT = ChangeData.Next(1000),
                YEAR_PRICE = ChangeData.Next(1000),
                YEAR_WEIGHT = ChangeData.Next(1000)
            };

        }

        public TradeTypeDTO PasType()
        {
            // PasType, SelfType and CmtType start no push thread and share TypeData, so each call
            // returns three new independent numbers from 0 to 999.
            return TypeData();
        }

        public TradeTypeDTO SelfType()
        {
            return TypeData();
        }

        public TradeTypeDTO CmtType()
        {
            return TypeData();
        }

        private TradeTypeDTO TypeData()
        {
            return new TradeTypeDTO
            {
                TOTAL_COUNT = ChangeData.Next(1000),
                AMOUNT = ChangeData.Next(1000),
                QUANTITY = ChangeData.Next(1000)
            };
        }
    }
}
