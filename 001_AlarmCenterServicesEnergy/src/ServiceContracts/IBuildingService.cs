/*
 * WCF service contract for maintaining buildings, building areas, energy items and the records
 * that tie an energy item to an equipment telemetry point within an area. Every operation declares
 * FaultData as its fault contract. Two name lookups are tagged for get-or-add caching. The bulk
 * area create, update and delete operations name GetBuildingAreaName in a Remove caching
 * attribute, which links area edits to that cached lookup.
 */
using System;
using System.ServiceModel;
using AlarmCenter.Services.Caching;
using AlarmCenter.Services.DataObjects;
using AlarmCenter.Services.Energy.DataObjects;

namespace AlarmCenter.Services.Energy.ServiceContracts
{
    [ServiceContract(Namespace = "http://www.quanetro.com")]
    public interface IBuildingService:IAlarmCenterServiceContract
    {
        /// <summary>
        /// Create, get and update work on whole lists, so one call covers a batch of buildings;
        /// deletion takes an id list.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(FaultData))]
        BuildingDataObjectList CreateBuildings(BuildingDataObjectList buildings);

        [OperationContract]
        [FaultContract(typeof(FaultData))]
        BuildingDataObjectList GetBuildings();
        
        [OperationContract]
        [FaultContract(typeof(FaultData))]
        BuildingDataObject GetBuildingByCode(string buildingCode);

        [OperationContract]
        [FaultContract(typeof(FaultData))]
        BuildingDataObjectList UpdateBuildings(BuildingDataObjectList buildings);

        [OperationContract]
        [FaultContract(typeof(FaultData))]
        void DeleteBuildings(IDList ids);

        [OperationContract]
        [FaultContract(typeof(FaultData))]
        EnergyItemDataObjectList GetEnergyItems();

        /// <summary>
        /// Tagged CachingMethod.GetOrAdd, so a name may come from the caching layer rather than a
        /// fresh lookup.
        /// </summary>
        [CachingAttribute(CachingMethod.GetOrAdd)]
        [OperationContract]
        [FaultContract(typeof(FaultData))]
        string GetEnergyItemName(Guid id);

        [OperationContract]
        [FaultContract(typeof(FaultData))]
        EnergyItemDataObjectList GetEnergyItemsByType(string type);

        [OperationContract]
        [FaultContract(typeof(FaultData))]
        EnergyItemDataObjectList GetBuildingEnergyItems(Guid buildingID);

        [OperationContract]
        [FaultContract(typeof(FaultData))]
        EnergyItemDataObjectList GetBuildingAreaEnergyItems(Guid buildingAreaID);

        /// <summary>
        /// Ties one telemetry point, given as equipment number and yc number, to an energy item for
        /// the area and building area passed.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(FaultData))]
        void CreateBuildingAreaEnergyItem(Guid buildingAreaID,Guid areaID, Guid energyItemID, int equipno, int ycno);

        [OperationContract]
        [FaultContract(typeof(FaultData))]
        BuildingAreaDataObject SetBuildingArea(Guid buildingID, Guid areaID);

        [OperationContract]
        [FaultContract(typeof(FaultData))]
        AreaDataObjectList GetBuildingAreas(Guid buildingID);

        /// <summary>
        /// Uses the same get-or-add caching as GetEnergyItemName, but this one is invalidated by
        /// the area operations that follow.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(FaultData))]
        [CachingAttribute(CachingMethod.GetOrAdd)]
        string GetBuildingAreaName(Guid areaID);

        [OperationContract]
        [FaultContract(typeof(FaultData))]
        [CachingAttribute(CachingMethod.Remove, "GetBuildingAreaName")]
        AreaDataObjectList CreateBuildingAreas(AreaDataObjectList dataObjests);

        [OperationContract]
        [FaultContract(typeof(FaultData))]
        [CachingAttribute(CachingMethod.Remove, "GetBuildingAreaName")]
        AreaDataObjectList UpdateBuildingAreas(AreaDataObjectList dataObjests);

        /// <summary>
        /// Like create and update, this clears the cached area names, so deleted areas are not
        /// served stale.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(FaultData))]
        [CachingAttribute(CachingMethod.Remove, "GetBuildingAreaName")]
        void DeleteBuildingAreas(IDList ids);

        /// <summary>
        /// Takes one area id, whereas DeleteBuildingAreas takes a list.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(FaultData))]
        void RemoveBuildingArea(Guid areaID);

        /// <summary>
        /// YC energy items follow the same batch shape: lists in and out for create and update, and
        /// an id list for delete.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(FaultData))]
        YCEnergyItemDataObjectList CreateYCEnergyItems(YCEnergyItemDataObjectList dataObjects);

        /// <summary>
        /// Returns the YC energy items of the area identified by id.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(FaultData))]
        YCEnergyItemDataObjectList GetAreaYCEnergyItems(Guid id);

        [OperationContract]
        [FaultContract(typeof(FaultData))]
        YCEnergyItemDataObjectList UpdateYCEnergyItems(YCEnergyItemDataObjectList dataObjects);

        [OperationContract]
        [FaultContract(typeof(FaultData))]
        void DeleteYCEnergyItems(IDList ids);
    }
}
