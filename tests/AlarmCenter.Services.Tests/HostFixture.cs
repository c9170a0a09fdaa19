/*
 * Starts the application host once for every test in the "Host" collection, listening on two free
 * loopback ports (HTTP and net.tcp), and then deletes all rows from the listed tables so each run
 * starts with empty data. Disposing the fixture disposes the host. Test parallelization is turned
 * off for the whole assembly.
 */
using System;
using System.Collections.Generic;
using AlarmCenter.Services.Host;
using AlarmCenter.Services.Repositories;
using AlarmCenter.Services.Repositories.Dapper;
using Dapper;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlarmCenter.Services.Tests
{
    /// <summary>
    /// The host's own wiring of the modules, serving them on free loopback ports, on the MariaDB
    /// database of ALARMCENTER_DB (default: the one .ci/run creates), emptied first.
    /// </summary>
    public sealed class HostFixture : IDisposable
    {
        /// <summary>
        /// The ALARMCENTER_DB environment variable, when set, replaces the built-in connection
        /// string.
        /// </summary>
        public static readonly string ConnectionString = Environment.GetEnvironmentVariable("ALARMCENTER_DB")
            ?? "Server=127.0.0.1;Database=alarmcenter;User ID=alarmcenter;Password=alarmcenter";

        public readonly AlarmCenterHost Host = new AlarmCenterHost(ConnectionString);
        /// <summary>
        /// Holds the endpoint addresses that Open returns, which tests pick from by path suffix.
        /// </summary>
        public readonly List<Uri> Addresses;

        public HostFixture()
        {
            Addresses = Host.Open(new Uri("http://127.0.0.1:" + AlterelFixture.FreePort() + "/AlarmCenter/"),
                new Uri("net.tcp://127.0.0.1:" + AlterelFixture.FreePort() + "/AlarmCenter/"));

            // The table names come from the fixed array below, and each table gets an unfiltered
            // DELETE.
            using (var connection = ((IDapperRepositoryContext)IoC.Get<IRepositoryContext>()).CreateConnection())
                foreach (string table in new[] { "Building", "Area", "BuildingArea", "EnergyItem", "YCEnergyItem", "Equip", "Ycp" })
                    connection.Execute("DELETE FROM `" + table + "`");
        }

        public void Dispose()
        {
            Host.Dispose();
        }
    }

    /// <summary>
    /// Every test class marked [Collection("Host")] shares this one HostFixture instance.
    /// </summary>
    [CollectionDefinition("Host")]
    public class HostCollection : ICollectionFixture<HostFixture>
    {
    }
}
