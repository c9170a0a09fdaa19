using System;
using AlarmCenter.Services.Energy;
using AlarmCenter.Services.Energy.Implementation;
using AlarmCenter.Services.Energy.ServiceContracts;
using AlarmCenter.Services.Repositories;
using AlarmCenter.Services.Repositories.Dapper;
using Dapper;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlarmCenter.Services.Tests
{
    /// <summary>
    /// Joins the energy module as the host does, on the MariaDB database of ALARMCENTER_DB
    /// (default: the one .ci/run creates), emptied first.
    /// </summary>
    public sealed class EnergyFixture
    {
        public static readonly string ConnectionString = Environment.GetEnvironmentVariable("ALARMCENTER_DB")
            ?? "Server=127.0.0.1;Database=alarmcenter;User ID=alarmcenter;Password=alarmcenter";

        public EnergyFixture()
        {
            var configuration = new DbConfiguration();
            var context = new DapperRepositoryContext(ConnectionString, configuration);
            IoC.RegisterInstance<IDbConfiguration>(configuration);
            IoC.RegisterInstance<IRepositoryContext>(context);
            IoC.RegisterInstance<ILoggingService>(new LoggingService());
            IoC.RegisterType<IBuildingService, BuildingServiceImpl>();
            IoC.RegisterType<IEnergyDataService, EnergyDataServiceImpl>();
            new Bootstrapper().Setup();

            using (var connection = context.CreateConnection())
                foreach (string table in new[] { "Building", "Area", "BuildingArea", "EnergyItem", "YCEnergyItem", "Equip", "Ycp" })
                    connection.Execute("DELETE FROM `" + table + "`");
        }
    }

    [CollectionDefinition("Energy")]
    public class EnergyCollection : ICollectionFixture<EnergyFixture>
    {
    }
}
