/*
 * Integration tests of BuildingService and the energy repositories, taken from IoC in the "Host"
 * collection. Building codes and equip numbers are built from Environment.TickCount so they vary
 * between runs, because lookups by code must find only the row this test created. The helpers
 * create buildings and areas through the service and energy items directly through their
 * repository. The tests then check linking, naming, tree building and fault reporting.
 */
using System;
using System.Linq;
using System.ServiceModel;
using AlarmCenter.Services.DataObjects;
using AlarmCenter.Services.Energy;
using AlarmCenter.Services.Energy.DataObjects;
using AlarmCenter.Services.Energy.Models;
using AlarmCenter.Services.Energy.Repositories;
using AlarmCenter.Services.Energy.ServiceContracts;
using Xunit;

namespace AlarmCenter.Services.Tests
{
    [Collection("Host")]
    public class EnergyTests
    {
        /// <summary>
        /// xunit creates a new EnergyTests for every test, so each one gets the service from IoC
        /// afresh.
        /// </summary>
        readonly BuildingService service = IoC.Get<BuildingService>();

        /// <summary>
        /// Lowercase and hyphenated, the same form GetByKey(Guid) searches for.
        /// </summary>
        static string NewID()
        {
            return Guid.NewGuid().ToString();
        }

        BuildingDataObject CreateBuilding(string code)
        {
            return service.CreateBuildings(new BuildingDataObjectList { new BuildingDataObject { BuildCode = code, Name = "B " + code } }).Single();
        }

        AreaDataObject CreateArea(string name)
        {
            // Areas get their ID from the caller, whereas for buildings the service assigns it
            // (see the GUID check below).
            return service.CreateBuildingAreas(new AreaDataObjectList { new AreaDataObject { ID = NewID(), Name = name } }).Single();
        }

        static EnergyItem AddEnergyItem(string id, string code, string type, string name = null)
        {
            // The name defaults to the code when none is given.
            var item = new EnergyItem { ID = id, Code = code, Type = type, Name = name ?? code };
            IoC.Get<IEnergyItemRepository>().Add(item);
            return item;
        }

        [Fact]
        public void Buildings_are_created_listed_read_updated_and_deleted()
        {
            string code = "C" + Environment.TickCount;
            var created = service.CreateBuildings(new BuildingDataObjectList
            {
                new BuildingDataObject { BuildCode = code, Name = "Tower", Long = 121.5f, IsStandard = true }
            }).Single();
            // The service fills in the ID and both dates when creating.
            Assert.True(Guid.TryParse(created.ID, out _));
            Assert.NotNull(created.CreateTime);
            Assert.NotNull(created.MonitorDate);
            Assert.Contains(service.GetBuildings(), b => b.ID == created.ID);

            var read = service.GetBuildingByCode(code);
            Assert.Equal(created.ID, read.ID);
            Assert.Equal(121.5f, read.Long);
            Assert.True(read.IsStandard);

            // A null Name in the update leaves the stored "Tower", while the set Owner is saved.
            read.Name = null;
            read.Owner = "Owner";
            service.UpdateBuildings(new BuildingDataObjectList { read });
            var updated = service.GetBuildingByCode(code);
            Assert.Equal("Tower", updated.Name);
            Assert.Equal("Owner", updated.Owner);

            service.DeleteBuildings(new IDList { created.ID });
            Assert.Null(service.GetBuildingByCode(code));
        }

        [Fact]
        public void An_area_is_linked_moved_renamed_and_unlinked()
        {
            var first = CreateBuilding("A1" + Environment.TickCount);
            var second = CreateBuilding("A2" + Environment.TickCount);
            var area = CreateArea("Floor 1");
            Guid areaID = new Guid(area.ID);

            var link = service.SetBuildingArea(new Guid(first.ID), areaID);
            Assert.Equal(area.ID, service.GetBuildingAreas(new Guid(first.ID)).Single().ID);

            // Moving the area reuses the same link, identified by its ID, and takes the area away
            // from the first building: an area hangs under one building at a time.
            var moved = service.SetBuildingArea(new Guid(second.ID), areaID);
            Assert.Equal(link.ID, moved.ID);
            Assert.Empty(service.GetBuildingAreas(new Guid(first.ID)));
            Assert.Equal("Floor 1", service.GetBuildingAreas(new Guid(second.ID)).Single().Name);

            area.Name = "Floor 2";
            service.UpdateBuildingAreas(new AreaDataObjectList { area });
            Assert.Equal("Floor 2", service.GetBuildingAreaName(areaID));
            // An unknown area gives an empty name, not null.
            Assert.Equal(string.Empty, service.GetBuildingAreaName(Guid.NewGuid()));

            // Unlinking keeps the area itself, so its name is still found.
            service.RemoveBuildingArea(areaID);
            Assert.Empty(service.GetBuildingAreas(new Guid(second.ID)));
            Assert.Equal("Floor 2", service.GetBuildingAreaName(areaID));
        }

        [Fact]
        public void Deleting_a_building_or_an_area_removes_its_links_only()
        {
            var building = CreateBuilding("D" + Environment.TickCount);
            var kept = CreateArea("kept");
            var deleted = CreateArea("deleted");
            service.SetBuildingArea(new Guid(building.ID), new Guid(kept.ID));
            service.SetBuildingArea(new Guid(building.ID), new Guid(deleted.ID));

            // Deleting an area removes the area and its link. Deleting the building below removes
            // every link but keeps the other area.
            service.DeleteBuildingAreas(new IDList { deleted.ID });
            Assert.Equal(string.Empty, service.GetBuildingAreaName(new Guid(deleted.ID)));
            Assert.Equal(kept.ID, service.GetBuildingAreas(new Guid(building.ID)).Single().ID);

            service.DeleteBuildings(new IDList { building.ID });
            var links = IoC.Get<IBuildingAreaRepository>().FindAll().Where(ba => ba.AreaID == kept.ID || ba.AreaID == deleted.ID);
            Assert.Empty(links);
            Assert.Equal("kept", service.GetBuildingAreaName(new Guid(kept.ID)));
        }

        [Fact]
        public void Energy_items_form_a_tree_by_code_tiers_and_are_found_by_id_and_type()
        {
            // IDs ascending, so the repository reads parents before their children.
            var root = AddEnergyItem("00000000-0000-0000-0000-000000000001", "01000", "A", "Electricity");
            AddEnergyItem("00000000-0000-0000-0000-000000000002", "01100", "B");
            AddEnergyItem("00000000-0000-0000-0000-000000000003", "01120", "B");
            AddEnergyItem("00000000-0000-0000-0000-000000000004", "01123", "C");
            AddEnergyItem("00000000-0000-0000-0000-000000000005", "01200", "B");
            AddEnergyItem("00000000-0000-0000-0000-000000000006", "02100", "B");
            AddEnergyItem("00000000-0000-0000-0000-000000000007", "01300", null);

            var tree = service.GetEnergyItems().Single(i => i.ID == root.ID);
            // Five-digit codes nest by tiers: 01100 and 01200 sit under 01000, 01120 under 01100,
            // and 01123 under 01120.
            Assert.Equal(new[] { "01100", "01200" }, tree.Children.Select(c => c.Code));
            var tier2 = tree.Children[0].Children.Single();
            Assert.Equal("01120", tier2.Code);
            Assert.Equal("01123", tier2.Children.Single().Code);
            // 02100 has no 02000 root to hang under, and 01300 has a null type, so neither
            // appears.
            Assert.DoesNotContain(service.GetEnergyItems(), i => i.Code == "02100" || i.Code == "01300");

            Assert.Equal("Electricity", service.GetEnergyItemName(new Guid(root.ID)));
            Assert.Equal(string.Empty, service.GetEnergyItemName(Guid.NewGuid()));
            Assert.Equal(new[] { "01123" }, service.GetEnergyItemsByType("C").Select(i => i.Code));
        }

        [Fact]
        public void Measuring_points_are_linked_to_energy_items_and_named_from_equip_and_ycp()
        {
            var building = CreateBuilding("M" + Environment.TickCount);
            var area = CreateArea("Plant room");
            var link = service.SetBuildingArea(new Guid(building.ID), new Guid(area.ID));
            var water = AddEnergyItem(NewID(), "05000", "A", "Water");
            var gas = AddEnergyItem(NewID(), "06000", "A", "Gas");
            // The mask keeps the equip number between 0 and 65535.
            int equip = Environment.TickCount & 0xffff;
            IoC.Get<IEquipRepository>().Add(new Equip { equip_no = equip, equip_nm = "Meter" });
            IoC.Get<IYcpRepository>().Add(new Ycp { equip_no = equip, yc_no = 1, yc_nm = "Flow" });
            IoC.Get<IYcpRepository>().Add(new Ycp { equip_no = equip, yc_no = 2, yc_nm = "Volume" });

            service.CreateBuildingAreaEnergyItem(new Guid(link.ID), new Guid(area.ID), new Guid(water.ID), equip, 2);
            var item = service.GetBuildingAreaEnergyItems(new Guid(area.ID)).Single();
            // EquipName and YCName are looked up from Equip and from the Ycp with yc_no 2.
            Assert.Equal(("Water", "Meter", "Volume", area.ID), (item.Name, item.EquipName, item.YCName, item.AreaID));
            Assert.Equal(water.ID, service.GetBuildingEnergyItems(new Guid(building.ID)).Single().ID);

            var created = service.CreateYCEnergyItems(new YCEnergyItemDataObjectList
            {
                new YCEnergyItemDataObject { AreaID = area.ID, EnergyItemID = gas.ID, EquipNo = equip, YCNo = 1 }
            }).Single();
            Assert.NotNull(created.ID);
            var point = service.GetAreaYCEnergyItems(new Guid(area.ID)).Single(p => p.ID == created.ID);
            Assert.Equal(("Meter", "Flow", "Gas"), (point.EquipName, point.YCName, point.EnergyItem.Name));

            // The names are looked up again on each read, so changing YCNo changes YCName.
            point.YCNo = 2;
            service.UpdateYCEnergyItems(new YCEnergyItemDataObjectList { point });
            Assert.Equal("Volume", service.GetAreaYCEnergyItems(new Guid(area.ID)).Single(p => p.ID == created.ID).YCName);

            service.DeleteYCEnergyItems(new IDList { created.ID });
            // The water point made by CreateBuildingAreaEnergyItem is listed with the created
            // points, so both calls store the same kind of record.
            Assert.Equal(new[] { water.ID }, service.GetAreaYCEnergyItems(new Guid(area.ID)).Select(p => p.EnergyItemID));

            // A non-root item linked twice, read after its root's link, stands once under the root.
            var hot = AddEnergyItem(NewID(), "05100", "B");
            service.CreateYCEnergyItems(new YCEnergyItemDataObjectList
            {
                new YCEnergyItemDataObject { ID = "ffffffff-0000-0000-0000-000000000001", AreaID = area.ID, EnergyItemID = hot.ID, EquipNo = equip, YCNo = 1 },
                new YCEnergyItemDataObject { ID = "ffffffff-0000-0000-0000-000000000002", AreaID = area.ID, EnergyItemID = hot.ID, EquipNo = equip, YCNo = 2 }
            });
            // Only water is a root here, since gas was unlinked above.
            Assert.Equal(new[] { "05100" }, service.GetBuildingEnergyItems(new Guid(building.ID)).Single().Children.Select(c => c.Code));
        }

        [Fact]
        public void Historical_data_of_areas_has_one_series_per_linked_item()
        {
            var area = CreateArea("Metered");
            service.CreateYCEnergyItems(new YCEnergyItemDataObjectList
            {
                new YCEnergyItemDataObject { AreaID = area.ID, EnergyItemID = NewID() },
                new YCEnergyItemDataObject { AreaID = area.ID, EnergyItemID = NewID() }
            });
            var start = new DateTime(2026, 1, 1);

            // The second area ID matches no area and must still get its own, empty, entry.
            var result = IoC.Get<IEnergyDataService>().GetAllEnergyHistoricalDataOfAreas(
                new IDList { area.ID, NewID() }, start, start.AddHours(2.5), 0);

            Assert.Equal(2, result.Count);
            Assert.Equal(area.ID, result[0].AreaID);
            Assert.Equal(2, result[0].EnergyDatas.Count);
            // The 2.5-hour range from start gives three points, at 0, 1 and 2 hours, valued 1, 2
            // and 3.
            Assert.Equal(new double[] { 1, 2, 3 }, result[0].EnergyDatas[1].Data.Select(d => d.Value));
            Assert.Equal(start.AddHours(2), result[0].EnergyDatas[1].Data[2].Time);
            Assert.Empty(result[1].EnergyDatas);
        }

        [Fact]
        public void A_failing_operation_reaches_the_caller_as_a_fault_with_its_message()
        {
            // Two unknown IDs must come back as a FaultException<FaultData> whose detail message
            // is also its reason.
            var fault = Assert.Throws<FaultException<FaultData>>(() => service.SetBuildingArea(Guid.NewGuid(), Guid.NewGuid()));
            Assert.False(string.IsNullOrEmpty(fault.Detail.Message));
            Assert.Equal(fault.Detail.Message, fault.Reason.ToString());
        }
    }
}
