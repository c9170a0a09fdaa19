/*
 * Drives the running host through real WCF client channels. One test calls the building service
 * over BasicHttpBinding, checking its typed faults and when the cached area names refresh. The
 * other subscribes a duplex callback over net.tcp without security, checks that it receives both
 * heartbeats and pushes, and checks that pushes stop after it unsubscribes.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using AlarmCenter.Services.ALTEREL;
using AlarmCenter.Services.ALTEREL.Interfaces;
using AlarmCenter.Services.DataObjects;
using AlarmCenter.Services.Energy.DataObjects;
using AlarmCenter.Services.Energy.Models;
using AlarmCenter.Services.Energy.Repositories;
using AlarmCenter.Services.Energy.ServiceContracts;
using Xunit;
using static AlarmCenter.Services.Tests.AlterelFixture;

namespace AlarmCenter.Services.Tests
{
    [Collection("Host")]
    public class HostTests(HostFixture fixture)
    {
        /// <summary>
        /// Picks the one address whose path ends in "/" plus the contract's type name, for example
        /// ".../AlarmCenter/IBuildingService". Single throws if no address or more than one address
        /// matches.
        /// </summary>
        EndpointAddress Address<TContract>()
        {
            return new EndpointAddress(fixture.Addresses.Single(a => a.AbsolutePath.EndsWith("/" + typeof(TContract).Name)));
        }

        [Fact]
        public void The_building_service_answers_over_http_with_typed_faults_and_cached_area_names()
        {
            var client = new ChannelFactory<IBuildingService>(new BasicHttpBinding(), Address<IBuildingService>()).CreateChannel();

            // With random IDs the service returns a FaultException<FaultData> that carries a
            // non-empty message.
            var fault = Assert.Throws<FaultException<FaultData>>(() => client.SetBuildingArea(Guid.NewGuid(), Guid.NewGuid()));
            Assert.False(string.IsNullOrEmpty(fault.Detail.Message));

            var area = client.CreateBuildingAreas(new AreaDataObjectList { new AreaDataObject { ID = Guid.NewGuid().ToString(), Name = "Hall" } }).Single();
            Guid areaID = new Guid(area.ID);
            Assert.Equal("Hall", client.GetBuildingAreaName(areaID));
            // This rename goes straight to the repository and skips the service, so the next read
            // still returns the cached "Hall".
            IoC.Get<IAreaRepository>().Update(new Area { ID = area.ID, Name = "Renamed" });
            Assert.Equal("Hall", client.GetBuildingAreaName(areaID));

            // Creating a different area through the service makes the following read return the
            // repository's "Renamed".
            client.CreateBuildingAreas(new AreaDataObjectList { new AreaDataObject { ID = Guid.NewGuid().ToString(), Name = "Other" } });
            Assert.Equal("Renamed", client.GetBuildingAreaName(areaID));

            // An update made through the service shows up on the very next read.
            area.Name = "Renamed again";
            client.UpdateBuildingAreas(new AreaDataObjectList { area });
            Assert.Equal("Renamed again", client.GetBuildingAreaName(areaID));
        }

        [Fact]
        public void A_subscriber_gets_heartbeats_and_pushes_over_net_tcp_until_it_unsubscribes()
        {
            // Subscriber records each callback as a string in Calls.
            var subscriber = new Subscriber();
            var channel = new DuplexChannelFactory<IDataDuplexService>(new InstanceContext(subscriber),
                new NetTcpBinding(SecurityMode.None), Address<IDataDuplexService>()).CreateChannel();

            channel.Subscribe();
            // A push sent through the ChannelManager singleton should reach the subscriber as
            // "TodayRecommend pushed".
            ChannelManager.Instance.UpdateTodayRecommend("pushed");
            Until(() => subscriber.Calls.Contains("TodayRecommend pushed"));
            Until(() => subscriber.Calls.Contains("Heartbeat"));

            channel.Unsubscribe();
            ChannelManager.Instance.UpdateTodayRecommend("after");
            // Absence can't be waited for, so a fixed half-second pause gives any stray push time
            // to arrive before the check.
            Thread.Sleep(500);
            Assert.DoesNotContain("TodayRecommend after", subscriber.Calls);
        }
    }
}
