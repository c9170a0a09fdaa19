using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;
using AlarmCenter.Services.ALTEREL;
using AlarmCenter.Services.ALTEREL.Domain;
using AlarmCenter.Services.ALTEREL.Domain.Communication;
using AlarmCenter.Services.ALTEREL.Domain.DTO;
using AlarmCenter.Services.ALTEREL.Interfaces;
using AlarmCenter.Services.ALTEREL.Models;
using Xunit;
using static AlarmCenter.Services.Tests.AlterelFixture;

namespace AlarmCenter.Services.Tests
{
    /// <summary>
    /// Records what a subscriber is called with; one that fails throws instead.
    /// </summary>
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class Subscriber : ICallBackBase
    {
        /// <summary>
        /// A queue that tolerates concurrent writers, since ConcurrencyMode.Multiple lets callbacks
        /// arrive on several threads at once.
        /// </summary>
        public readonly ConcurrentQueue<string> Calls = new ConcurrentQueue<string>();
        public bool Fails;

        /// <summary>
        /// The call is recorded before throwing, so a failing subscriber's queue still shows the
        /// one push that reached it.
        /// </summary>
        void Record(string call)
        {
            Calls.Enqueue(call);
            if (Fails)
                throw new CommunicationException("subscriber gone");
        }

        public void Heartbeat() => Record("Heartbeat");
        public void UpdateTradeOfDays(List<TradingVolume> data) => Record("TradeOfDays");
        public void UpdateTradeOfMonths(List<TradingVolume> data) => Record("TradeOfMonths");
        public void UpdateTodayRecommend(string data) => Record("TodayRecommend " + data);
        public void UpdateRegStatistic(List<Registration> data) => Record("RegStatistic");
        /// <summary>
        /// The count goes into the record so the assertions can check how many entries were pushed.
        /// </summary>
        public void UpdateTradeTypes(List<TradeType> data) => Record("TradeTypes " + data.Count);
        public void UpdateRecommendRank(List<AccountManager> data) => Record("RecommendRank");
        public void UpdateMapData(List<MapModel> data) => Record("MapData " + data.Count);
        public void UpdateAllTrade(TradeOfTotalDTO data) => Record("AllTrade");
    }

    /// <summary>
    /// Records the errors logged.
    /// </summary>
    public class RecordingLog : ILoggingService
    {
        public readonly ConcurrentQueue<string> Errors = new ConcurrentQueue<string>();

        /// <summary>
        /// ToString starts with the exception's type name, which is what the test that cannot start
        /// searches for ("SocketException").
        /// </summary>
        public void Error(Exception exception) => Errors.Enqueue(exception.ToString());
        public void Error(string message) => Errors.Enqueue(message);
    }

    [Collection("ALTEREL")]
    public class AlterelTests(AlterelFixture fixture)
    {
        /// <summary>
        /// Reading to the end returns only once the server closes the connection. When nothing
        /// listens on the port, the connect itself throws SocketException.
        /// </summary>
        static string Send(int port, string message)
        {
            using (var client = new TcpClient("127.0.0.1", port))
            {
                var stream = client.GetStream();
                var buffer = Encoding.UTF8.GetBytes(message + "\n");
                stream.Write(buffer, 0, buffer.Length);
                return new StreamReader(stream, Encoding.UTF8).ReadToEnd().Trim();
            }
        }

        /// <summary>
        /// A new engine (not listening) that fetched the given types from the stand-in serving data.
        /// </summary>
        DataEngine Fetch(string data, params int[] types)
        {
            // The data is written before the requests, and the assertions that follow at once rely
            // on each SendRequest having taken its answer by the time it returns.
            File.WriteAllText(fixture.DataFile, data);
            var engine = new DataEngine();
            foreach (int type in types)
                engine.SendRequest(new DataRequest(type));
            return engine;
        }

        [Fact]
        public void The_engine_serves_the_remote_systems_data_and_takes_its_pushes_until_disposed()
        {
            // Earlier tests may have left other data in the shared file.
            File.Copy(SampleData, fixture.DataFile, true);
            var bootstrapper = new Bootstrapper();
            bootstrapper.Start();
            IDataHelper data = Bootstrapper.DataHelper;
            // Type 23 is requested like the rest, so its sample value 6400 is used as the sign
            // that the first fetch has arrived.
            Until(() => data.CmtType().QUANTITY == 6400);

            Assert.Equal((12d, 350.5, 18250d), (data.TodayTrade().Count, data.TodayTrade().Weight, data.TodayTrade().Price));
            Assert.Equal(2900, data.YearTrade().Count);
            Assert.Equal(10450, data.TotalTrade().Count);
            Assert.Equal(230, data.AllTrade().LAST_MONTH_COUNT);
            Assert.Equal(new[] { 10, 11, 12 }, data.TradeOfDays().Select(d => d.Date.Day));
            Assert.Equal(new[] { 10, 11 }, data.TradeOfMonths().Select(m => m.Date.Month));
            Assert.Equal(new double[] { 5, 7 }, data.RegStatistic().Select(r => r.RegCount));
            Assert.Equal(("上海市", "上海", 120m), (data.MapData()[0].ProvinceName, data.MapData()[0].City, data.MapData()[0].UserNum));
            Assert.Equal("李明", data.RecommendRank()[0].Name);
            Assert.StartsWith("今日推荐: 李明 (C1001,C1003)", data.TodayRecommend());
            Assert.Equal(new double[] { 16500, 9800, 6400 }, data.TradeTypes().Select(t => t.Value));
            Assert.Equal((9800f, 16500f), (data.PasType().QUANTITY, data.SelfType().QUANTITY));

            File.WriteAllText(fixture.DataFile, File.ReadAllText(SampleData).Replace("\"DAY_COUNT\": 12", "\"DAY_COUNT\": 99"));
            Until(() => data.TodayTrade().Count == 99);

            bootstrapper.Dispose();
            // After disposal the engine's listen port must refuse connections.
            Assert.Throws<SocketException>(() => Send(fixture.ListenPort, "{}"));
        }

        [Fact]
        public void Each_data_type_replaces_what_the_engine_held()
        {
            var engine = Fetch(@"{
                ""10"": [ { ""DAY_COUNT"": 1 }, { ""DAY_COUNT"": 2 } ],
                ""11"": [ { ""REG_DAY"": ""2026-02-02"", ""TRADE_COUNT"": 2 }, { ""REG_DAY"": ""2026-01-31"", ""TRADE_COUNT"": 1 } ],
                ""12"": [ { ""REG_MONTH"": ""2026-03-01"" }, { ""REG_MONTH"": ""2025-12-01"" } ],
                ""16"": [ { ""REG_DATE"": ""2026-01-02"", ""TOTAL_COUNT"": 2 }, { ""REG_DATE"": ""2026-01-01"", ""TOTAL_COUNT"": 1 } ],
                ""21"": [ { ""QUANTITY"": 1 }, { ""QUANTITY"": 2 } ],
                ""22"": [ { ""QUANTITY"": 3 } ] }", 10, 11, 12, 16, 21, 22);

            // Two rows of type 10 leave the count at 2, not their sum of 3.
            Assert.Equal(2, engine.TodayTrade().Count);
            // Rows arrive dated 2026-02-02 (count 2) and 2026-01-31 (count 1) and come out as 1,
            // 2, so the days are sorted ascending by date. Months and registrations below sort the
            // same way.
            Assert.Equal(new double[] { 1, 2 }, engine.TradeOfDays().Select(d => d.Value.Count));
            Assert.Equal(new[] { 2025, 2026 }, engine.TradeOfMonths().Select(m => m.Date.Year));
            Assert.Equal(new double[] { 1, 2 }, engine.RegStatistic().Select(r => r.RegCount));
            // The values come from type 21's first row (1), type 22 (3) and the absent type 23
            // (0).
            Assert.Equal(new double[] { 1, 3, 0 }, engine.TradeTypes().Select(t => t.Value));

            // An empty type 11 empties TradeOfDays, while an empty type 21 leaves SelfType at the
            // 1 it already held.
            File.WriteAllText(fixture.DataFile, @"{ ""11"": [], ""21"": [] }");
            engine.SendRequest(new DataRequest(11));
            engine.SendRequest(new DataRequest(21));
            Assert.Empty(engine.TradeOfDays());
            Assert.Equal(1, engine.SelfType().QUANTITY);
        }

        [Fact]
        public void A_reader_never_sees_a_list_that_a_response_is_replacing()
        {
            var engine = Fetch(@"{ ""11"": [ { ""REG_DAY"": ""2026-01-01"" }, { ""REG_DAY"": ""2026-01-02"" } ] }", 11);
            var refills = Task.Run(() =>
            {
                for (int i = 0; i < 50; i++)
                    engine.SendRequest(new DataRequest(11));
            });
            // Each read during the 50 refills must see both rows. A response must therefore put a
            // complete list in place, never clear and refill the one a reader holds.
            while (!refills.IsCompleted)
                Assert.Equal(2, engine.TradeOfDays().Count);
            refills.Wait();
        }

        [Fact]
        public void An_engine_that_cannot_start_logs_why()
        {
            var log = new RecordingLog();
            IoC.RegisterInstance<ILoggingService>(log);
            // Binding ListenPort on all addresses makes the engine's own Start fail. The error is
            // logged asynchronously, hence the polling.
            var taken = new TcpListener(IPAddress.Any, fixture.ListenPort);
            taken.Start();
            try
            {
                new DataEngine().Start();
                Until(() => log.Errors.Any(e => e.Contains("SocketException")));
            }
            finally
            {
                // Frees the port and restores the shared logger, even when the test fails.
                taken.Stop();
                IoC.RegisterInstance<ILoggingService>(new LoggingService());
            }
        }

        [Fact]
        public void Account_managers_are_ranked_by_month_count_and_recommendations_grouped_per_manager()
        {
            var engine = Fetch(@"{
                ""19"": [ { ""ACCOUNT_MANAGER"": ""a"", ""MONTH_COUNT"": 1 }, { ""ACCOUNT_MANAGER"": ""b"", ""MONTH_COUNT"": 7 },
                          { ""ACCOUNT_MANAGER"": ""c"", ""MONTH_COUNT"": 3 } ],
                ""20"": [ { ""ACCOUNT_MANAGER"": ""a"", ""CUST_NO"": ""1"" }, { ""ACCOUNT_MANAGER"": ""b"", ""CUST_NO"": ""2"" },
                          { ""ACCOUNT_MANAGER"": ""a"", ""CUST_NO"": ""3"" } ] }", 19, 20);

            // Managers are ranked by MONTH_COUNT descending, with a 1-based Index: b 7, c 3, a 1.
            Assert.Equal(new[] { ("b", 1, 7), ("c", 2, 3), ("a", 3, 1) },
                engine.RecommendRank().Select(m => (m.Name, m.Index, m.MonthCount)));
            // Customers are grouped per manager in order of first appearance. Each group is
            // followed by a tab, and with no data at all the text is "今日推荐: 无".
            Assert.Equal("今日推荐: a (1,3)\tb (2)\t", engine.TodayRecommend());
            Assert.Equal("今日推荐: 无", new DataEngine().TodayRecommend());
        }

        [Fact]
        public void A_push_that_cannot_be_handled_is_answered_with_a_failure()
        {
            File.Copy(SampleData, fixture.DataFile, true);
            var bootstrapper = new Bootstrapper();
            bootstrapper.Start();
            // Waits for the first fetch, so it cannot land after the push below and overwrite the
            // 5.
            Until(() => Bootstrapper.DataHelper.CmtType().QUANTITY == 6400);

            Assert.Equal("{\"SUCCESS\":true}", Send(fixture.ListenPort, "{\"TYPE\":\"23\",\"DATAS\":[{\"QUANTITY\":5}]}"));
            Assert.Equal(5, Bootstrapper.DataHelper.CmtType().QUANTITY);
            // Both an unparsable line and a DATAS that is an object, not an array, must be
            // answered with SUCCESS false.
            Assert.Equal("{\"SUCCESS\":false}", Send(fixture.ListenPort, "not json"));
            Assert.Equal("{\"SUCCESS\":false}", Send(fixture.ListenPort, "{\"TYPE\":\"19\",\"DATAS\":{\"MONTH_COUNT\":1}}"));
            bootstrapper.Dispose();
        }

        [Fact]
        public void The_data_service_answers_each_operation()
        {
            IDataService service = new DataService();

            Assert.NotNull(service.GetAllTrade());
            Assert.NotNull(service.GetTodayTrade());
            Assert.NotNull(service.GetYearTrade());
            Assert.NotNull(service.GetTotalTrade());
            // DataService answers from its own generated data: 20 days, 20 months, 30 registration
            // days and 3 trade types, with quantities between 0 and 999.
            Assert.Equal(20, service.GetTradeOfDays().Count);
            Assert.Equal(20, service.GetTradeOfMonths().Count);
            Assert.Equal(30, service.GetRegStatistic().Count);
            Assert.NotEmpty(service.GetMapData());
            Assert.NotEmpty(service.GetRecommendRank());
            Assert.Contains("name0", service.GetTodayRecommend());
            Assert.Equal(3, service.GetTradeTypes().Count);
            foreach (var type in new[] { service.GetGouXiaoType(), service.GetJiShouType(), service.GetZiZhuType() })
                Assert.InRange(type.QUANTITY, 0, 999);
        }

        [Fact]
        public void A_subscriber_that_fails_is_dropped_and_the_others_still_get_pushes()
        {
            var failing = new Subscriber { Fails = true };
            var working = new Subscriber();
            ChannelManager.Instance.Add(failing);
            ChannelManager.Instance.Add(working);

            ChannelManager.Instance.UpdateMapData(new List<MapModel> { new MapModel() });
            ChannelManager.Instance.UpdateTradeTypes(new List<TradeType>());

            // The failing subscriber threw on MapData and got nothing after it, while the working
            // one got both pushes.
            Assert.Equal(new[] { "MapData 1" }, failing.Calls);
            Assert.Equal(new[] { "MapData 1", "TradeTypes 0" }, working.Calls);
            // ChannelManager.Instance is shared across tests. The failing subscriber is already
            // gone, so only the working one needs removing.
            ChannelManager.Instance.Remove(working);
        }
    }
}
