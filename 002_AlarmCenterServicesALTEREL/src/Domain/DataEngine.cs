/*
 * Keeps an in-memory snapshot of trading and registration statistics fetched over TCP from a
 * remote system, and serves it through the IDataHelper methods. Start brings up a local listener,
 * announces it with a push request, then pulls each statistic once by type code. Text arriving at
 * the listener goes through the same ReceivedDataHandle as pulled replies, and the TYPE field
 * routes each reply to the one field it replaces. Lists are locked on themselves and the totals
 * and trade-type objects on sync, and readers copy data out under the same lock.
 */
using AlarmCenter.Services.ALTEREL.Domain.Communication;
using AlarmCenter.Services.ALTEREL.Domain.DTO;
using AlarmCenter.Services.ALTEREL.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace AlarmCenter.Services.ALTEREL.Domain
{
    public class DataEngine : DisposableObject, AlarmCenter.Services.ALTEREL.Interfaces.IDataHelper
    {
        /// <summary>
        /// Created and started by InitListen on the Start task, and released by Dispose.
        /// </summary>
        AsyncTcpServer listenServer;
        // Where this engine listens for pushes and where the remote trading system is: appSettings
        // of the application, these values when a key is missing.
        readonly int listenPort = int.Parse(ConfigurationManager.AppSettings["ALTEREL.ListenPort"] ?? "9999");
        readonly string listenAddress = ConfigurationManager.AppSettings["ALTEREL.ListenAddress"] ?? "203.0.113.10";
        int remotePort = int.Parse(ConfigurationManager.AppSettings["ALTEREL.RemotePort"] ?? "15111");
        string remoteAddress = ConfigurationManager.AppSettings["ALTEREL.RemoteAddress"] ?? "203.0.113.20";
        /// <summary>
        /// Each field holds the latest snapshot for one type code and is replaced by the next reply
        /// of that code. Until a reply arrives, lists are empty and numbers are 0.
        /// </summary>
        TradeOfTotalDTO totalTrade = new TradeOfTotalDTO();
        List<TradeOfDayDTO> tradeDays = new List<TradeOfDayDTO>();
        List<TradeOfMonthDTO> tradeMonths = new List<TradeOfMonthDTO>();
        List<AccountManagerDTO> accountManagers = new List<AccountManagerDTO>();
        List<TodayRecommendDTO> todayRecommend = new List<TodayRecommendDTO>();
        List<RegStatOfGeographyDTO> regStatOfGeography = new List<RegStatOfGeographyDTO>();
        List<RegStatOfDayDTO> regStatOfDay = new List<RegStatOfDayDTO>();
        TradeTypeDTO pasType = new TradeTypeDTO();
        TradeTypeDTO selfType = new TradeTypeDTO();
        TradeTypeDTO cmtType = new TradeTypeDTO();
        // Guards the totals and the three trade types, which a response replaces as a whole.
        readonly object sync = new object();

        public DataEngine()
        {
        }

        /// <summary>
        /// Returns at once, because listening and the first fetch run on a thread-pool task. The
        /// listener starts before InitData so it is already accepting when the remote side is told
        /// about it. If InitListen throws, InitData is skipped. Any fault is logged as the task's
        /// AggregateException by the OnlyOnFaulted continuation and is not rethrown.
        /// </summary>
        public void Start()
        {
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                InitListen();
                InitData();
            }).ContinueWith(task => IoC.Get<ILoggingService>().Error(task.Exception),
                System.Threading.Tasks.TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Fetches every type code that ReceivedDataHandle handles, one connection each, with a 100
        /// ms pause after the push request and after each fetch. The calls run in sequence, so an
        /// exception from one, such as a refused connection, stops the rest and reaches the Start
        /// continuation.
        /// </summary>
        void InitData()
        {
            //通知远端应用本地监听
            SendPushRequest();

            System.Threading.Thread.Sleep(100);
            SendRequest(new DataRequest(10));
            System.Threading.Thread.Sleep(100);
            SendRequest(new DataRequest(11));
            System.Threading.Thread.Sleep(100);
            SendRequest(new DataRequest(12));
            System.Threading.Thread.Sleep(100);
            SendRequest(new DataRequest(14));
            System.Threading.Thread.Sleep(100);
            SendRequest(new DataRequest(16));
            System.Threading.Thread.Sleep(100);
            SendRequest(new DataRequest(19));
            System.Threading.Thread.Sleep(100);
            SendRequest(new DataRequest(20));
            System.Threading.Thread.Sleep(100);

            SendRequest(new DataRequest(21));
            System.Threading.Thread.Sleep(100);
            SendRequest(new DataRequest(22));
            System.Threading.Thread.Sleep(100);
            SendRequest(new DataRequest(23));
            System.Threading.Thread.Sleep(100);
        }

        void InitListen()
        {
            // Received bytes are decoded as UTF-8 before PlaintextReceived is raised with the
            // text.
            listenServer = new AsyncTcpServer(listenPort);
            listenServer.Encoding = System.Text.Encoding.UTF8;
            listenServer.PlaintextReceived += listenServer_PlaintextReceived;
            listenServer.Start();
        }

        /// <summary>
        /// Handles text the listener receives and always answers on the same client. It sends
        /// Success when the text was parsed and stored, which includes an unknown TYPE that is
        /// simply ignored. It sends Faild, after logging, when parsing or storing threw.
        /// </summary>
        void listenServer_PlaintextReceived(object sender, TcpDatagramReceivedEventArgs<string> e)
        {
            try
            {
                ReceivedDataHandle(e.Datagram);

                Response(ResultResponse.Success(), e.TcpClient);
            }
            catch (Exception ex)
            {
                IoC.Get<ILoggingService>().Error(ex);

                Response(ResultResponse.Faild(), e.TcpClient);
            }
        }

        /// <summary>
        /// Write failures are logged here rather than thrown, so an exception from answering never
        /// escapes the receive handler.
        /// </summary>
        void Response(ResultResponse rr, TcpClient tcpClient)
        {
            try
            {
                var ns = tcpClient.GetStream();
                if (ns.CanWrite)
                {
                    var buffer = rr.ToBytes();
                    ns.Write(buffer, 0, buffer.Length);
                }
            }
            catch (Exception ex)
            {
                IoC.Get<ILoggingService>().Error("在回复应答时发生错误：" + ex.ToString());
            }
        }

        /// <summary>
        /// Tells the remote system where this engine listens by sending the listen address and port
        /// over a one-off connection. The reply is read until the remote side closes the connection
        /// and is then not processed. With the 10-second ReadTimeout, a read throws an IOException
        /// if no data arrives in that time.
        /// </summary>
        public void SendPushRequest()
        {
            var pushRequest = new PushRequest(listenAddress, listenPort);
            var requestBuffer = pushRequest.ToBytes();

            // The using declaration disposes the client when the method leaves, including when
            // Connect or a read throws.
            using var tcpClient = new TcpClient();
            tcpClient.Connect(new IPEndPoint(IPAddress.Parse(remoteAddress), remotePort));
            var netSrm = tcpClient.GetStream();
            netSrm.ReadTimeout = 10000;
            if (netSrm.CanWrite)
                netSrm.Write(requestBuffer, 0, requestBuffer.Length);
            if (netSrm.CanRead)
            {
                var sr = new System.IO.StreamReader(netSrm, System.Text.Encoding.UTF8);
                var retMsg = sr.ReadToEnd();
            }
            netSrm.Close();
            tcpClient.Close();
        }

        /// <summary>
        /// Sends one request and passes the whole reply text to ReceivedDataHandle, so a pulled
        /// reply updates the snapshot exactly as received text would. Connect, timeout and parse
        /// failures propagate to the caller.
        /// </summary>
        public void SendRequest(Request request)
        {
            var requestBuffer = request.ToBytes();

            using var tcpClient = new TcpClient();
            tcpClient.Connect(new IPEndPoint(IPAddress.Parse(remoteAddress), remotePort));
            var netSrm = tcpClient.GetStream();
            netSrm.ReadTimeout = 10000;
            if (netSrm.CanWrite)
                netSrm.Write(requestBuffer, 0, requestBuffer.Length);
            if (netSrm.CanRead)
            {
                var sr = new System.IO.StreamReader(netSrm, System.Text.Encoding.UTF8);
                // ReadToEnd returns only when the remote side closes its end, so the reply is
                // taken to be everything the connection carries.
                var retMsg = sr.ReadToEnd();

                ReceivedDataHandle(retMsg);
            }
            netSrm.Close();
            tcpClient.Close();
        }

        /// <summary>
        /// Parses the text once as a dynamic object to read TYPE, then again into the DataResult of
        /// the row type that code carries. Codes not listed fall to default and change nothing.
        /// </summary>
        void ReceivedDataHandle(string text)
        {
            Response response = new Response(text);
            dynamic reObject = response.DeserializeObject();

            switch ((string)reObject.TYPE)
            {
                case "10":
                    lock (sync)
                    {
                        var result = response.DeserializeObject<DataResult<TradeOfTotalDTO>>();
                        // When DATAS holds several items the last one wins. An empty DATAS leaves
                        // the previous totals in place.
                        foreach (var item in result.DATAS)
                        {
                            totalTrade = item;
                        }
                    }
                    break;
                case "11":
                    // Each list code clears and refills its list under that list's own lock, so a
                    // reader never sees a half-filled list. Because Clear runs before
                    // deserializing, a reply that fails to parse leaves the list empty.
                    lock (tradeDays)
                    {
                        tradeDays.Clear();

                        var result = response.DeserializeObject<DataResult<TradeOfDayDTO>>();
                        tradeDays.AddRange(result.DATAS);
                    }
                    break;
                case "12":
                    lock (tradeMonths)
                    {
                        tradeMonths.Clear();

                        var result = response.DeserializeObject<DataResult<TradeOfMonthDTO>>();
                        tradeMonths.AddRange(result.DATAS);
                    }
                    break;
                case "14":
                    lock (regStatOfGeography)
                    {
                        regStatOfGeography.Clear();

                        var result = response.DeserializeObject<DataResult<RegStatOfGeographyDTO>>();
                        regStatOfGeography.AddRange(result.DATAS);
                    }
                    break;
                case "16":
                    lock (regStatOfDay)
                    {
                        regStatOfDay.Clear();

                        var result = response.DeserializeObject<DataResult<RegStatOfDayDTO>>();
                        regStatOfDay.AddRange(result.DATAS);
                    }
                    break;
                case "19":
                    lock (accountManagers)
                    {
                        accountManagers.Clear();

                        var result = response.DeserializeObject<DataResult<AccountManagerDTO>>();
                        accountManagers.AddRange(result.DATAS);

                        // Sorts in descending order of MONTH_COUNT because r is compared to l, so
                        // counts 3, 7, 5 become 7, 5, 3. Ties keep no guaranteed order.
                        accountManagers.Sort(delegate(AccountManagerDTO l, AccountManagerDTO r)
                        {
                            return r.MONTH_COUNT.CompareTo(l.MONTH_COUNT);
                        });
                    }
                    break;
                case "20":
                    lock (todayRecommend)
                    {
                        todayRecommend.Clear();

                        var result = response.DeserializeObject<DataResult<TodayRecommendDTO>>();
                        todayRecommend.AddRange(result.DATAS);
                    }
                    break;
                case "21":
                    lock (sync)
                    {
                        var result = response.DeserializeObject<DataResult<TradeTypeDTO>>();
                        // Only the first item is used, and an empty DATAS keeps the previous
                        // value. Codes 22 and 23 do the same for pasType and cmtType.
                        var item = result.DATAS.FirstOrDefault();
                        if (item != null)
                        {
                            selfType = item;
                        }
                    }
                    break;
                case "22":
                    lock (sync)
                    {
                        var result = response.DeserializeObject<DataResult<TradeTypeDTO>>();
                        var item = result.DATAS.FirstOrDefault();
                        if (item != null)
                        {
                            pasType = item;
                        }
                    }
                    break;
                case "23":
                    lock (sync)
                    {
                        var result = response.DeserializeObject<DataResult<TradeTypeDTO>>();
                        var item = result.DATAS.FirstOrDefault();
                        if (item != null)
                        {
                            cmtType = item;
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only the listener is released, and only on explicit disposal.
            if (disposing)
            {
                listenServer.Dispose();
            }
        }

        #region IDataHelper 成员

        /// <summary>
        /// Turns each city row of the last code 14 reply into one MapModel.
        /// </summary>
        public List<MapModel> MapData()
        {
            lock (regStatOfGeography)
            {
                // ToList runs inside the lock so the projection reads the list while the lock is
                // held. A deferred query would run only after the lock was released.
                return regStatOfGeography.Select(item => new MapModel()
                {
                    ProvinceName = item.PROVINCE_CN,
                    City = item.CITY_CN,
                    UserNum = item.TOTAL_COUNT
                })
                .ToList();
            }
        }

        /// <summary>
        /// Copies the three day figures under sync so the returned Trade never mixes values from
        /// two replies. YearTrade and TotalTrade do the same for the year and all-time figures.
        /// </summary>
        public Trade TodayTrade()
        {
            lock (sync)
            {
                return new Trade()
                {
                    Count = totalTrade.DAY_COUNT,
                    Price = totalTrade.DAY_PRICE,
                    Weight = totalTrade.DAY_WEIGHT
                };
            }
        }

        public Trade YearTrade()
        {
            lock (sync)
            {
                return new Trade()
                {
                    Count = totalTrade.YEAR_COUNT,
                    Price = totalTrade.YEAR_PRICE,
                    Weight = totalTrade.YEAR_WEIGHT
                };
            }
        }

        public Trade TotalTrade()
        {
            lock (sync)
            {
                return new Trade()
                {
                    Count = totalTrade.ALL_COUNT,
                    Price = totalTrade.ALL_PRICE,
                    Weight = totalTrade.ALL_WEIGHT
                };
            }
        }

        public List<TradingVolume> TradeOfDays()
        {
            lock (tradeDays)
            {
                // Rows are ordered by the REG_DAY text, which matches date order only when every
                // date shares one fixed-width form such as yyyy-MM-dd. Convert.ToDateTime parses
                // with the current culture and throws FormatException on text it cannot read. A
                // null REG_DAY becomes DateTime.MinValue.
                return tradeDays.OrderBy(day => day.REG_DAY)
                    .Select(day => new TradingVolume()
                    {
                        Date = Convert.ToDateTime(day.REG_DAY),
                        Value = new Trade()
                        {
                            Price = day.TRADE_PRICE,
                            Weight = day.TRADE_WEIGHT,
                            Count = day.TRADE_COUNT
                        }
                    })
                    .ToList();
            }
        }

        /// <summary>
        /// Works the same way as TradeOfDays for the monthly rows, keyed on REG_MONTH.
        /// </summary>
        public List<TradingVolume> TradeOfMonths()
        {
            lock (tradeMonths)
            {
                return tradeMonths.OrderBy(mon => mon.REG_MONTH)
                    .Select(mon => new TradingVolume()
                    {
                        Date = Convert.ToDateTime(mon.REG_MONTH),
                        Value = new Trade()
                        {
                            Price = mon.TRADE_PRICE,
                            Weight = mon.TRADE_WEIGHT,
                            Count = mon.TRADE_COUNT
                        }
                    })
                    .ToList();
            }
        }

        /// <summary>
        /// Returns daily registration counts, ordered and parsed the same way as TradeOfDays.
        /// </summary>
        public List<Registration> RegStatistic()
        {
            lock (regStatOfDay)
            {
                return regStatOfDay.OrderBy(day => day.REG_DATE)
                    .Select(day => new Registration()
                    {
                        Date = Convert.ToDateTime(day.REG_DATE),
                        RegCount = day.TOTAL_COUNT
                    })
                    .ToList();
            }
        }

        /// <summary>
        /// Ranks managers in the order code 19 left them, highest MONTH_COUNT first. The loop reads
        /// item i - 1, so Index is the position plus one: the sorted counts 7, 5, 3 get Index 1, 2,
        /// 3.
        /// </summary>
        public List<AccountManager> RecommendRank()
        {
            var acts = new List<AccountManager>();
            lock (accountManagers)
            {
                for (int i = 1; i <= accountManagers.Count; i++)
                {
                    var item = new AccountManager()
                    {
                        MonthCount = accountManagers[i - 1].MONTH_COUNT,
                        Index = i,
                        Name = accountManagers[i - 1].ACCOUNT_MANAGER
                    };
                    acts.Add(item);
                }
            }

            return acts;
        }

        /// <summary>
        /// Builds one line of today's customer numbers grouped by manager. For example, rows (A,
        /// 1), (A, 2), (B, 3) give the prefix followed by "A (1,2)" and "B (3)", each ending with
        /// the separator in the format string. With no rows, a fixed placeholder follows the prefix
        /// instead.
        /// </summary>
        public string TodayRecommend()
        {
            var dic = new Dictionary<string, string>();

            lock (todayRecommend)
            {
                // Grouping happens inside the lock. The text is built afterwards from the local
                // dictionary, so formatting does not hold the lock.
                todayRecommend.ForEach(item =>
                {
                    if (dic.ContainsKey(item.ACCOUNT_MANAGER))
                    {
                        dic[item.ACCOUNT_MANAGER] += string.Format(",{0}", item.CUST_NO);
                    }
                    else
                    {
                        dic[item.ACCOUNT_MANAGER] = item.CUST_NO;
                    }
                });
            }

            var sb = new System.Text.StringBuilder("今日推荐: ");
            if (dic.Count > 0)
            {
                foreach (var item in dic)
                {
                    sb.Append(string.Format(@"{0} ({1})	", item.Key, item.Value));
                }
            }
            else
            {
                sb.Append("无");
            }

            var retText = sb.ToString();

            return retText;
        }

        /// <summary>
        /// Returns the QUANTITY of the three trade-type objects under three fixed labels, in the
        /// order selfType, pasType, cmtType. An object that no reply has replaced yet gives 0.
        /// </summary>
        public List<TradeType> TradeTypes()
        {
            return new List<TradeType>()
            {
                new TradeType()
                {
                    TypeName = "自主挂牌",
                    Value = selfType.QUANTITY
                },
                new TradeType()
                {
                    TypeName = "购销",
                    Value = pasType.QUANTITY
                },
                new TradeType()
                {
                    TypeName = "寄售",
                    Value = cmtType.QUANTITY
                }
            };
        }

        /// <summary>
        /// Returns the stored object itself, not a copy. Replies replace these objects instead of
        /// changing them, so a returned object keeps its values after later updates. The same holds
        /// for PasType, SelfType and CmtType.
        /// </summary>
        public TradeOfTotalDTO AllTrade()
        {
            return totalTrade;
        }

        public TradeTypeDTO PasType()
        {
            return pasType;
        }

        public TradeTypeDTO SelfType()
        {
            return selfType;
        }

        public TradeTypeDTO CmtType()
        {
            return cmtType;
        }
        #endregion
    }
}
