/*
 * Prepares the energy module: Setup first builds the AutoMapper maps, then marks the ID member of
 * Equip and Ycp as ignored in the database configuration, and finally registers the domain service
 * and each repository interface against its class in the IoC container.
 */
using AlarmCenter.Services.Repositories;
using AlarmCenter.Services.Energy.ServiceContracts;
using AlarmCenter.Services.Energy.Repositories;
using AlarmCenter.Services.Energy.Models;
namespace AlarmCenter.Services.Energy
{
    public class Bootstrapper
    {
        [SetUp]
        public void Setup()
        {
            CreateMap();

            // Both Ignore calls resolve IDbConfiguration from IoC, so that configuration must
            // already be registered before Setup runs.
            IoC.Get<IDbConfiguration>().Ignore< Equip > ("ID");
            IoC.Get<IDbConfiguration>().Ignore< Ycp > ("ID");


            IoC.RegisterType<IDomainService, DomainService>();
            IoC.RegisterType<IBuildingRepository, BuildingRepository>();
            IoC.RegisterType<IBuildingAreaRepository, BuildingAreaRepository>();
            IoC.RegisterType<IAreaRepository, AreaRepository>();
            IoC.RegisterType<IYCEnergyItemRepository, YCEnergyItemRepository>();
            IoC.RegisterType<IEnergyItemRepository, EnergyItemRepository>();
            IoC.RegisterType<IEquipRepository, EquipRepository>();
            IoC.RegisterType<IYcpRepository, YcpRepository>();
        }

        public void CreateMap()
        {
            // Every pair is declared in both directions inside one Initialize call; the static
            // Mapper takes its whole configuration from this call, so another Initialize elsewhere
            // would replace these maps rather than add to them.
            AutoMapper.Mapper.Initialize(cfg =>
            {
                cfg.CreateMap<DataObjects.AreaDataObject, Area>();
                cfg.CreateMap<Area, DataObjects.AreaDataObject>();

                cfg.CreateMap<DataObjects.BuildingDataObject, Building>();
                cfg.CreateMap<Building, DataObjects.BuildingDataObject>();

                cfg.CreateMap<DataObjects.EnergyItemDataObject, EnergyItem>();
                cfg.CreateMap<EnergyItem, DataObjects.EnergyItemDataObject>();

                cfg.CreateMap<BuildingArea, DataObjects.BuildingAreaDataObject>();
                cfg.CreateMap<DataObjects.BuildingAreaDataObject, BuildingArea>();

                cfg.CreateMap<YCEnergyItem, DataObjects.YCEnergyItemDataObject>();
                cfg.CreateMap<DataObjects.YCEnergyItemDataObject, YCEnergyItem>();
            });
        }
    }
}
