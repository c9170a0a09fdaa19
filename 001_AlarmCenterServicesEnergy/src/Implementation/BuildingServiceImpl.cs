/*
 * Exposes buildings, areas, energy items and the measurement points (YC rows) tied to them, all
 * kept as string-keyed records while callers pass Guids. Buildings link to areas through
 * BuildingArea rows, and areas link to energy items through YCEnergyItem rows that also carry an
 * equipment number and a YC number. Creation, update and deletion go through the base class
 * helpers with per-entity delegates, and deletes also remove the matching link rows. Energy item
 * queries resolve these links, add equipment and point names, and pass each item through
 * AddEnergyItemResults. That method builds a tree from the item type and a five-character code
 * hierarchy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlarmCenter.Services.Energy.DataObjects;
using AlarmCenter.Services.Energy.Models;
using AlarmCenter.Services.Energy.Repositories;
using AlarmCenter.Services.Energy.ServiceContracts;
using AlarmCenter.Services.Extensions;
using AlarmCenter.Services.Repositories;
using AlarmCenter.Services.Specifications;

namespace AlarmCenter.Services.Energy.Implementation
{
    [AlarmCenterServiceImpl(typeof(IBuildingService))]
    public class BuildingServiceImpl : ApplicationService, IBuildingService
    {
        /// <summary>
        /// The repositories are injected once and shared by every method; ID comparisons convert
        /// the incoming Guid with ToString() before comparing with these string keys.
        /// </summary>
        private IBuildingRepository buildingRepository;
        private IBuildingAreaRepository buildingAreaRepository;
        private IAreaRepository areaRepository;
        private IYCEnergyItemRepository ycEnergyItemRepository;
        private IEnergyItemRepository energyItemRepository;
        private AlarmCenter.Services.Repositories.Dapper.IDapperRepositoryContext dapperRepositoryContext;
        private IEquipRepository equipRepository;
        private IYcpRepository ycpRepository;

        public BuildingServiceImpl(IRepositoryContext context,
            IBuildingRepository buildingRepository, 
            IAreaRepository areaRepository, 
            IBuildingAreaRepository buildingAreaRepository,
            IYCEnergyItemRepository ycEnergyItemRepository,
            IEnergyItemRepository energyItemRepository,
            IEquipRepository equipRepository,
            IYcpRepository ycpRepository)
            : base(context)
        {
            this.buildingRepository = buildingRepository;
            this.buildingAreaRepository = buildingAreaRepository;
            this.areaRepository = areaRepository;
            this.ycEnergyItemRepository = ycEnergyItemRepository;
            this.energyItemRepository = energyItemRepository;
            this.ycpRepository = ycpRepository;
            this.equipRepository = equipRepository;
            // The as cast leaves this field null when the supplied context does not implement the
            // Dapper context interface.
            this.dapperRepositoryContext = context as AlarmCenter.Services.Repositories.Dapper.IDapperRepositoryContext;
        }

        #region IBuildingService 成员

        public BuildingDataObjectList CreateBuildings(BuildingDataObjectList buildings)
        {
            if (buildings == null)
                throw new ArgumentNullException("buildings");

            // Fills defaults on each incoming data object: a missing or empty ID gets a new GUID
            // string, and null MonitorDate or CreateTime get the current local time. The second
            // delegate is empty.
            return PerformCreateObjects<BuildingDataObjectList, BuildingDataObject, Building>(buildings,
                this.buildingRepository,
                dto =>
                {
                    if (string.IsNullOrEmpty(dto.ID))
                        dto.ID = Guid.NewGuid().ToString();

                    if (dto.MonitorDate == null)
                        dto.MonitorDate = DateTime.Now;

                    if (dto.CreateTime == null)
                        dto.CreateTime = DateTime.Now;
                },
                 ar =>
                 {
                 });
        }

        public BuildingDataObjectList GetBuildings()
        {
            IEnumerable<Building> result = this.buildingRepository.FindAll();

            BuildingDataObjectList list = new BuildingDataObjectList();

            foreach (Building b in result)
                list.Add(AutoMapper.Mapper.Map<Building, BuildingDataObject>(b));

            return list;
        }

        public BuildingDataObject GetBuildingByCode(string buildingCode)
        {
            Building building = buildingRepository.GetBuildingByCode(buildingCode);
            return AutoMapper.Mapper.Map<Building, BuildingDataObject>(building);
        }

        /// <summary>
        /// Copies the data object onto the stored building matched by ID. Name, CreateTime and
        /// MonitorDate are only overwritten when the incoming value is non-null. Every other field
        /// is copied as is, so a null there clears the stored value.
        /// </summary>
        public BuildingDataObjectList UpdateBuildings(BuildingDataObjectList buildings)
        {
            return PerformUpdateObjects<BuildingDataObjectList, BuildingDataObject, Building>(buildings,
                this.buildingRepository,
                bdo => bdo.ID,
                (b, bdo) =>
                {
                    b.BuildCode = bdo.BuildCode;
                    
                    if (bdo.Name != null)
                        b.Name = bdo.Name;

                    b.AliasName = bdo.AliasName;
                    b.Owner = bdo.Owner;
                    b.State = bdo.State;
                    b.DistrictCode = bdo.DistrictCode;
                    b.BuildAddr = bdo.BuildAddr;
                    b.Long = bdo.Long;
                    b.Lat = bdo.Lat;
                    b.BuildYear = bdo.BuildYear;
                    b.UpFloor = bdo.UpFloor;
                    b.DownFloor = bdo.DownFloor;
                    b.FuncCode = bdo.FuncCode;
                    b.TotalArea = bdo.TotalArea;
                    b.AirArea = bdo.AirArea;
                    b.HeatArea = bdo.HeatArea;
                    b.AirType = bdo.AirType;
                    b.HeatType = bdo.HeatType;
                    b.BodyCoef = bdo.BodyCoef;
                    b.StruType = bdo.StruType;
                    b.WallMatType = bdo.WallMatType;
                    b.WallWarmType = bdo.WallWarmType;
                    b.WallWinType = bdo.WallWinType;
                    b.GlassType = bdo.GlassType;
                    b.WinFrameType = bdo.WinFrameType;
                    b.IsStandard = bdo.IsStandard;
                    b.DesignDept = bdo.DesignDept;
                    b.WorkDept = bdo.WorkDept;

                    // The data object's CreateTime is nullable while the entity's is a DateTime,
                    // so the cast only runs after the null check.
                    if (bdo.CreateTime != null)
                        b.CreateTime = (DateTime)bdo.CreateTime;

                    b.CreateUser = bdo.CreateUser;

                    if (bdo.MonitorDate != null)
                        b.MonitorDate = (DateTime)bdo.MonitorDate;

                    b.AcceptDate = bdo.AcceptDate;
                });
        }

        public void DeleteBuildings(IDList ids)
        {
            // For each deleted building ID, the delegate removes every BuildingArea link that
            // names that building. The Area records themselves are left in place.
            this.PerformDeleteObjects<Building>(ids, buildingRepository,
                delegate(Guid id)
                {
                    string idString = id.ToString();

                    IEnumerable<BuildingArea> bas = buildingAreaRepository.FindAll(Specification<BuildingArea>.Eval(ba=>ba.BuildingID==idString));

                    foreach (BuildingArea b in bas)
                    {
                        buildingAreaRepository.Remove(b);
                    }
                }
                );
        }

        /// <summary>
        /// Returns String.Empty instead of null when no area matches the ID.
        /// </summary>
        public string GetBuildingAreaName(Guid areaID)
        {
            string areaIDString = areaID.ToString();

            Area area = this.areaRepository.Find(Specification<Area>.Eval(a=>a.ID == areaIDString));

            if (area != null)
                return area.Name;
            else
                return String.Empty;
        }

        /// <summary>
        /// Follows building → BuildingArea links → Area by key, giving one mapped area per link in
        /// repository order.
        /// </summary>
        public AreaDataObjectList GetBuildingAreas(Guid buildingID)
        {
            string buildingIDString = buildingID.ToString();
            
            IEnumerable<BuildingArea> buildingAreas = this.buildingAreaRepository.FindAll(Specification<BuildingArea>.Eval(b=>b.BuildingID == buildingIDString));

            AreaDataObjectList list = new AreaDataObjectList();
            foreach (BuildingArea  ba in buildingAreas)
            {
                Area area = this.areaRepository.GetByKey(ba.AreaID);
                list.Add(AutoMapper.Mapper.Map<Area, AreaDataObject>(area));
            }

            return list;
        }

        /// <summary>
        /// Walks building → links → area → YC rows for that area → energy item, and enriches each
        /// mapped item with equipment name, YC name and area. An energy item linked in several
        /// areas keeps the enrichment of the first link reached, because AddEnergyItemResults drops
        /// repeated IDs.
        /// </summary>
        public EnergyItemDataObjectList GetBuildingEnergyItems(Guid buildingID)
        {
            EnergyItemDataObjectList list = new EnergyItemDataObjectList();

            string buildingIDString = buildingID.ToString();
            IEnumerable<BuildingArea> buildingAreas = this.buildingAreaRepository.FindAll(Specification<BuildingArea>.Eval(b=>b.BuildingID==buildingIDString));

            foreach (BuildingArea buildingArea in buildingAreas)
            {
                Area area = this.areaRepository.GetByKey(buildingArea.AreaID);
                string areaIDString = area.ID;
                IEnumerable<YCEnergyItem> items = ycEnergyItemRepository.FindAll(Specification<YCEnergyItem>.Eval(yei=>yei.AreaID == areaIDString));

                foreach (YCEnergyItem yci in items)
                {
                    string energyItemID = yci.EnergyItemID;
                    // Find by ID can return no match; the null check on the mapped object below is
                    // what skips such YC rows.
                    EnergyItem ei = this.energyItemRepository.Find(Specification<EnergyItem>.Eval(e=>e.ID==energyItemID));

                    EnergyItemDataObject eido = AutoMapper.Mapper.Map<EnergyItem, EnergyItemDataObject>(ei);

                    if (eido != null)
                    {
                        eido.EquipNo = yci.EquipNo;
                        eido.EquipName = equipRepository.GetName(yci.EquipNo);
                        eido.YCNo = yci.YCNo;
                        eido.YCName = ycpRepository.GetName(yci.EquipNo, yci.YCNo);
                        eido.AreaID = yci.AreaID;
                        
                        AddEnergyItemResults(list, eido);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Same enrichment as GetBuildingEnergyItems, but starts from one area ID and skips the
        /// building lookup. The parameter is compared with YCEnergyItem.AreaID.
        /// </summary>
        public EnergyItemDataObjectList GetBuildingAreaEnergyItems(Guid buildingAreaID)
        {
            string areaIDString = buildingAreaID.ToString();

            IEnumerable<YCEnergyItem> items = this.ycEnergyItemRepository.FindAll(Specification<YCEnergyItem>.Eval(yei=>yei.AreaID==areaIDString));

            EnergyItemDataObjectList list = new EnergyItemDataObjectList();

            foreach (YCEnergyItem yci in items)
            {
                string energyItemID = yci.EnergyItemID;
                EnergyItem ei = this.energyItemRepository.Find(Specification<EnergyItem>.Eval(e=>e.ID==energyItemID));

                EnergyItemDataObject eido = AutoMapper.Mapper.Map<EnergyItem, EnergyItemDataObject>(ei);

                if (eido != null)
                {
                    eido.EquipNo = yci.EquipNo;
                    eido.EquipName = equipRepository.GetName(yci.EquipNo);
                    eido.YCNo = yci.YCNo;
                    eido.YCName = ycpRepository.GetName(yci.EquipNo, yci.YCNo);
                    eido.AreaID = yci.AreaID;
                    AddEnergyItemResults(list, eido);
                }
            }
            return list;
        }

        /// <summary>
        /// Looks up an existing link by area only, so an area already linked to a building is moved
        /// to the new building rather than linked twice. Otherwise a new link is created and added.
        /// </summary>
        public BuildingAreaDataObject SetBuildingArea(Guid buildingID, Guid areaID)
        {
            Building building = this.buildingRepository.GetByKey(buildingID);
            Area area = this.areaRepository.GetByKey(areaID);

            string areaIDString = area.ID;

            BuildingArea ba = this.buildingAreaRepository.Find(Specification<BuildingArea>.Eval(b=>b.AreaID==areaIDString));

            if (ba == null)
            {
                ba = BuildingArea.CreateBuildingArea(building, area);
                this.buildingAreaRepository.Add(ba);
            }
            else
            {
                ba.BuildingID = building.ID;
                this.buildingAreaRepository.Update(ba);
            }

            return AutoMapper.Mapper.Map<BuildingArea, BuildingAreaDataObject>(ba);

        }

        /// <summary>
        /// Passes null for both delegates, so areas are created without any defaults being filled
        /// here.
        /// </summary>
        public AreaDataObjectList CreateBuildingAreas(AreaDataObjectList dataObjests)
        {
            if (dataObjests == null)
                throw new ArgumentNullException("dataObjests");

            return this.PerformCreateObjects<AreaDataObjectList, AreaDataObject, Area>(dataObjests,
                this.areaRepository,
                null,
                null);
        }

        public AreaDataObjectList UpdateBuildingAreas(AreaDataObjectList dataObjests)
        {
            if (dataObjests == null)
                throw new ArgumentNullException("dataObjests");

            // Only Name and ParentID are copied onto the stored area matched by ID.
            return this.PerformUpdateObjects<AreaDataObjectList, AreaDataObject, Area>(dataObjests,
                this.areaRepository,
                ado => ado.ID,
                delegate(Area a, AreaDataObject ado)
                {
                    a.Name = ado.Name;
                    a.ParentID = ado.ParentID;
                });
        }

        public void DeleteBuildingAreas(IDList ids)
        {
            // For each deleted area ID, the delegate removes every BuildingArea link naming that
            // area before the area is deleted through the base helper.
            this.PerformDeleteObjects<Area>(ids, areaRepository,
            delegate(Guid id)
            {
                string idString = id.ToString();
                IEnumerable<BuildingArea> bas =
                    this.buildingAreaRepository.FindAll(Specification<BuildingArea>.Eval(ba=>ba.AreaID==idString));
                foreach (BuildingArea ba in bas)
                {
                    this.buildingAreaRepository.Remove(ba);
                }
            }
                );
        }

        /// <summary>
        /// Removes one link found for the area, if any, and leaves the area record itself
        /// untouched.
        /// </summary>
        public void RemoveBuildingArea(Guid areaID)
        {
            string sID = areaID.ToString();

            BuildingArea buildingArea = this.buildingAreaRepository.Find(Specification<BuildingArea>.Eval(ba=>ba.AreaID==sID));
            if (buildingArea != null)
                this.buildingAreaRepository.Remove(buildingArea);
        }

        /// <summary>
        /// Every energy item goes through AddEnergyItemResults, so the result is a tree: type "A"
        /// items at the top and others nested under their code parents. Items whose parent is not
        /// yet in the tree when they are reached are not placed, so repository order affects the
        /// result.
        /// </summary>
        public EnergyItemDataObjectList GetEnergyItems()
        {
            IEnumerable<EnergyItem> result = this.energyItemRepository.FindAll();

            EnergyItemDataObjectList list = new EnergyItemDataObjectList();

            foreach (EnergyItem r in result)
            {
                EnergyItemDataObject i = AutoMapper.Mapper.Map<EnergyItem, EnergyItemDataObject>(r);
                AddEnergyItemResults(list, i);
            }

            return list;
        }

        public string GetEnergyItemName(Guid id)
        {
            string idString = id.ToString();
            EnergyItem item = this.energyItemRepository.Find(Specification<EnergyItem>.Eval(e=>e.ID==idString));

            if (item != null)
            {
                return item.Name;
            }
            
            return string.Empty;
        }
        
        /// <summary>
        /// Unlike GetEnergyItems, this returns a flat list with no tree building and no
        /// de-duplication.
        /// </summary>
        public EnergyItemDataObjectList GetEnergyItemsByType(string type)
        {
            IEnumerable<EnergyItem> result = this.energyItemRepository.FindAll(Specification<EnergyItem>.Eval(e=>e.Type==type));
            EnergyItemDataObjectList list = new EnergyItemDataObjectList();
            foreach (EnergyItem e in result)
            {
                list.Add(AutoMapper.Mapper.Map<EnergyItem, EnergyItemDataObject>(e));
            }
            return list;
        }

        /// <summary>
        /// Places one item into the tree. Nulls, items whose ID is already at the top level, and
        /// items with an empty Type are ignored. A Type of "A" (trimmed, case-insensitive) becomes
        /// a top-level entry. Any other item is offered to every top-level entry and, through
        /// recursion, to all deeper children, and is attached under each entry that IsParent
        /// accepts.
        /// </summary>
        private void AddEnergyItemResults(EnergyItemDataObjectList list, EnergyItemDataObject item)
        {
            if (item == null)
                return;

            if (list.FirstOrDefault(i => i.ID == item.ID) != null)
                return;

            if (string.IsNullOrEmpty(item.Type))
            {
                return;
            }

            if (item.Type.Trim().ToUpper() == "A")
            {
                if (list.FirstOrDefault(i=>i.ID == item.ID)==null)
                    list.Add(item);
                return;
            }

            foreach (EnergyItemDataObject parent in list)
            {
                // Recursing into the existing children first lets a deep item such as "01112" find
                // its parent "01110" inside a nested list.
                if (parent.Children != null && parent.Children.Count > 0)
                    this.AddEnergyItemResults(parent.Children, item);

                // An item already among the parent's children, e.g. linked in two areas, is not
                // added again.
                if (this.IsParent(parent, item) && parent.Children.All(i => i.ID != item.ID))
                {
                    parent.Children.Add(item);
                }
            }
        }

        /// <summary>
        /// Compares five-character codes level by level; each Substring(n) equality with zeros only
        /// holds when the code has exactly five characters. Example: "01000" is parent of "01100"
        /// (same first two characters, child ends in "00"), "01100" is parent of "01110" (same
        /// first three, child ends in "0"), and "01110" is parent of "01112" (same first four).
        /// </summary>
        private bool IsParent(EnergyItemDataObject p, EnergyItemDataObject c)
        {
            if (p.Code.Substring(2) == "000" && p.Code.Substring(0, 2) == c.Code.Substring(0, 2) && c.Code.Substring(3) == "00")
            {
                return true;
            }
            else if (p.Code.Substring(3) == "00" && p.Code.Substring(0, 3) == c.Code.Substring(0, 3) && c.Code.Substring(4) == "0")
            {
                return true;
            }
            else if (p.Code.Substring(4) == "0" && p.Code.Substring(0, 4) == c.Code.Substring(0, 4))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates one link row with a fresh GUID that ties an energy item to an area together with
        /// the equipment number and YC number. It adds the row immediately without checking for an
        /// existing identical link.
        /// </summary>
        public void CreateBuildingAreaEnergyItem(Guid buildingAreaID, Guid areaID, Guid energyItemID, int equipno, int ycno)
        {
            Guid id = Guid.NewGuid();

            YCEnergyItem yci = new YCEnergyItem
            {
                ID = id.ToString(),
                EnergyItemID = energyItemID.ToString(),
                AreaID = areaID.ToString(),
                EquipNo = equipno,
                YCNo = ycno
            };
            this.ycEnergyItemRepository.Add(yci);
        }

        public YCEnergyItemDataObjectList CreateYCEnergyItems(YCEnergyItemDataObjectList dataObjects)
        {
            if (dataObjects == null)
                throw new ArgumentNullException("dataObjects");

            return this.PerformCreateObjects<YCEnergyItemDataObjectList, YCEnergyItemDataObject, YCEnergyItem>(dataObjects,
                this.ycEnergyItemRepository,
                dto =>
                {
                    // Only a null ID is replaced; an empty string ID is kept, unlike
                    // CreateBuildings, which also replaces empty IDs.
                    if (dto.ID == null)
                        dto.ID = Guid.NewGuid().ToString();
                },null);
        }

        /// <summary>
        /// Maps every YC row of the area without de-duplication or tree building. Each row gets
        /// equipment and point names from their repositories and the full energy item it refers to.
        /// That energy item is the mapping of whatever Find returns for the stored ID.
        /// </summary>
        public YCEnergyItemDataObjectList GetAreaYCEnergyItems(Guid id)
        {
            string idString = id.ToString();

            IEnumerable<YCEnergyItem> items = this.ycEnergyItemRepository.FindAll(Specification<YCEnergyItem>.Eval(e=>e.AreaID ==idString));

            YCEnergyItemDataObjectList list = new YCEnergyItemDataObjectList();

            foreach (YCEnergyItem yci in items)
            {
                YCEnergyItemDataObject ycido = AutoMapper.Mapper.Map<YCEnergyItem, YCEnergyItemDataObject>(yci);
                ycido.EquipName = this.equipRepository.GetName(yci.EquipNo);
                ycido.YCName = this.ycpRepository.GetName(yci.EquipNo, yci.YCNo);
                string energyItemIDString = yci.EnergyItemID;
                ycido.EnergyItem = AutoMapper.Mapper.Map<EnergyItem, EnergyItemDataObject>(this.energyItemRepository.Find(Specification<EnergyItem>.Eval(e=>e.ID==energyItemIDString)));

                list.Add(ycido);
            }

            return list;
        }

        public YCEnergyItemDataObjectList UpdateYCEnergyItems(YCEnergyItemDataObjectList dataObjects)
        {
            // Rows are matched by the data object's ID, and all four link fields are overwritten
            // unconditionally, including null AreaID or EnergyItemID values.
            return this.PerformUpdateObjects<YCEnergyItemDataObjectList, YCEnergyItemDataObject, YCEnergyItem>(dataObjects,
                this.ycEnergyItemRepository,
                yci => yci.ID,
                (YCEnergyItem yci, YCEnergyItemDataObject ycido)=>
                    {
                        yci.AreaID = ycido.AreaID;
                        yci.EnergyItemID = ycido.EnergyItemID;
                        yci.EquipNo = ycido.EquipNo;
                        yci.YCNo = ycido.YCNo;
                    });
        }

        public void DeleteYCEnergyItems(IDList ids)
        {
            // No extra delegate is passed, so only the YC rows themselves are deleted; the areas
            // and energy items they point to remain.
            this.PerformDeleteObjects<YCEnergyItem>(ids,
                this.ycEnergyItemRepository);
        }

        #endregion
    }

}
