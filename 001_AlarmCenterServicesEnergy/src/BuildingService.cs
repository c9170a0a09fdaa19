/*
 * Exposes the building and energy-item operations as a service facade over another
 * IBuildingService given to the constructor. Each member forwards its arguments unchanged to that
 * wrapped instance and returns its result as is, adding no validation, caching or state of its
 * own. Any exception from the wrapped call is caught and rethrown as FaultException<FaultData>,
 * whose detail and reason are both built from that exception by FaultData helpers, so a client
 * receives a typed fault instead of the raw exception.
 */
using System;
using System.ServiceModel;
using AlarmCenter.Services.Energy.ServiceContracts;
using AlarmCenter.Services.Energy.DataObjects;
using AlarmCenter.Services.DataObjects;
namespace AlarmCenter.Services.Energy
{
    /// <summary>
    /// The class implements the same interface it wraps, so every member below repeats one shape:
    /// try the forwarded call, catch any Exception, rethrow it as a fault.
    /// </summary>
    [AlarmCenterServiceAttribute(typeof(IBuildingService))]
    public class BuildingService : IBuildingService, IAlarmCenterServiceContract
    {
        /// <summary>
        /// Set once by the constructor and read by every member; nothing checks it for null, so a
        /// null here shows up only on the first call, as a NullReferenceException inside the try
        /// that the catch turns into a fault.
        /// </summary>
        IBuildingService buildingServiceImpl;
        public BuildingService(IBuildingService buildingServiceImpl)
        {
            this.buildingServiceImpl = buildingServiceImpl;
        }
      
        #region IBuildingService 成员

        /// <summary>
        /// The list returned is whatever the wrapped call returns, not the argument list, so
        /// callers should read results from the return value.
        /// </summary>
        public BuildingDataObjectList CreateBuildings(DataObjects.BuildingDataObjectList buildings)
        {
            try
            {
                return buildingServiceImpl.CreateBuildings(buildings);
            }
            catch (Exception ex)
            {
                // The original exception is not attached as an inner exception; only what
                // CreateFromException and CreateFaultReason take from it reaches the fault. A
                // FaultException thrown by the wrapped call is also caught here and wrapped a
                // second time.
                throw new FaultException<FaultData> (FaultData.CreateFromException(ex), FaultData.CreateFaultReason(ex));
            }
        }

        public BuildingDataObjectList GetBuildings()
        {
            try
            {
                return buildingServiceImpl.GetBuildings();
            }
            catch (Exception ex)
            {
                throw new FaultException<FaultData>(FaultData.CreateFromException(ex), FaultData.CreateFaultReason(ex));
            }
        }

        /// <summary>
        /// The code string is passed on as given, null or empty included; any matching or not-found
        /// handling belongs to the wrapped implementation.
        /// </summary>
        public DataObjects.BuildingDataObject GetBuildingByCode(string buildingCode)
        {
            try
            {
                return buildingServiceImpl.GetBuildingByCode(buildingCode);
            }
            catch (Exception ex)
            {
                throw new FaultException<FaultData>(FaultData.CreateFromException(ex), FaultData.CreateFaultReason(ex));
            }
        }

        public DataObjects.BuildingDataObjectList UpdateBuildings(DataObjects.BuildingDataObjectList buildings)
        {
            try
            {
                return buildingServiceImpl.UpdateBuildings(buildings);
            }
            catch (Exception ex)
            {
                throw new FaultException<FaultData>(FaultData.CreateFromException(ex), FaultData.CreateFaultReason(ex));
            }
        }

        /// <summary>
        /// Returns nothing, so the only sign of failure a client gets is the fault thrown from the
        /// catch.
        /// </summary>
        public void DeleteBuildings(IDList ids)
        {
            try
            {
                buildingServiceImpl.DeleteBuildings(ids);
            }
            catch (Exception ex)
            {
                throw new FaultException<FaultData>(FaultData.CreateFromException(ex), FaultData.CreateFaultReason(ex));
            }
        }

        /// <summary>
        /// A Guid.Empty building ID is forwarded like any other value; no argument checks happen at
        /// this layer.
        /// </summary>
        public AreaDataObjectList GetBuildingAreas(Guid buildingID)
        {
            try
            {
                return buildingServiceImpl.GetBuildingAreas(buildingID);
            }
            catch (Exception ex)
            {
                throw new FaultException<FaultData>(FaultData.CreateFromException(ex), FaultData.CreateFaultReason(ex));
            }
        }

        public string GetBuildingAreaName(Guid areaID)
        {
            try
            {
                return buildingServiceImpl.GetBuildingAreaName(areaID);
            }
            catch (Exception ex)
            {
                throw new FaultException<FaultData>(FaultData.CreateFromException(ex), FaultData.CreateFaultReason(ex));
            }
        }

        public EnergyItemDataObjectList GetBuildingEnergyItems(Guid buildingID)
        {
            try
            {
                return buildingServiceImpl.GetBuildingEnergyItems(buildingID);
            }
            catch (Exception ex)
            {
                throw new FaultException<FaultData>(FaultData.CreateFromException(ex), FaultData.CreateFaultReason(ex));
            }
        }

        /// <summary>
        /// Takes a building-area ID, not the building ID that GetBuildingEnergyItems takes; both
        /// are plain Guids, so passing the wrong one compiles and is forwarded unchanged.
        /// </summary>
        public EnergyItemDataObjectList GetBuildingAreaEnergyItems(Guid buildingAreaID)
        {
            try
            {
                return buildingServiceImpl.GetBuildingAreaEnergyItems(buildingAreaID);
            }
            catch (Exception ex)
            {
                throw new FaultException<FaultData>(FaultData.CreateFromException(ex), FaultData.CreateFaultReason(ex));
            }
        }

        /// <summary>
        /// The two Guids are forwarded in the order building then area; since both have the same
        /// type, swapping them at a call site would compile without error.
        /// </summary>
        public BuildingAreaDataObject SetBuildingArea(Guid buildingID, Guid areaID)
        {
            try
            {
                return buildingServiceImpl.SetBuildingArea(buildingID, areaID);
            }
            catch (Exception ex)
            {
                throw new FaultException<FaultData>(FaultData.CreateFromException(ex), FaultData.CreateFaultReason(ex));
            }
        }

        /// <summary>
        /// CreateBuildingAreas and UpdateBuildingAreas take and return the same list type, like the
        /// building list methods above.
        /// </summary>
        public AreaDataObjectList CreateBuildingAreas(AreaDataObjectList dataObjests)
        {
            try
            {
                return buildingServiceImpl.CreateBuildingAreas(dataObjests);
            }
            catch (Exception ex)
            {
                throw new FaultException<FaultData>(FaultData.CreateFromException(ex), FaultData.CreateFaultReason(ex));
            }
        }

        public AreaDataObjectList UpdateBuildingAreas(AreaDataObjectList dataObjests)
        {
            try
            {
                return buildingServiceImpl.UpdateBuildingAreas(dataObjests);
            }
            catch (Exception ex)
            {
                throw new FaultException<FaultData>(FaultData.CreateFromException(ex), FaultData.CreateFaultReason(ex));
            }
        }

        public void DeleteBuildingAreas(IDList ids)
        {
            try
            {
                buildingServiceImpl.DeleteBuildingAreas(ids);
            }
            catch (Exception ex)
            {
                throw new FaultException<FaultData>(FaultData.CreateFromException(ex), FaultData.CreateFaultReason(ex));
            }
        }

        /// <summary>
        /// Removes by a single area ID, while DeleteBuildingAreas takes an IDList; the two are
        /// separate calls on the wrapped instance and neither calls the other here.
        /// </summary>
        public void RemoveBuildingArea(Guid areaID)
        {
            try
            {
                buildingServiceImpl.RemoveBuildingArea(areaID);
            }
            catch (Exception ex)
            {
                throw new FaultException<FaultData>(FaultData.CreateFromException(ex), FaultData.CreateFaultReason(ex));
            }
        }

        public EnergyItemDataObjectList GetEnergyItems()
        {
            try
            {
                return buildingServiceImpl.GetEnergyItems();
            }
            catch (Exception ex)
            {
                throw new FaultException<FaultData>(FaultData.CreateFromException(ex), FaultData.CreateFaultReason(ex));
            }
        }

        /// <summary>
        /// A null name from the wrapped call is returned to the client unchanged.
        /// </summary>
        public string GetEnergyItemName(Guid id)
        {
            try
            {
                return buildingServiceImpl.GetEnergyItemName(id);
            }
            catch (Exception ex)
            {
                throw new FaultException<FaultData>(FaultData.CreateFromException(ex), FaultData.CreateFaultReason(ex));
            }
        }

        /// <summary>
        /// The type string is forwarded without parsing or case handling here.
        /// </summary>
        public EnergyItemDataObjectList GetEnergyItemsByType(string type)
        {
            try
            {
                return buildingServiceImpl.GetEnergyItemsByType(type);
            }
            catch (Exception ex)
            {
                throw new FaultException<FaultData>(FaultData.CreateFromException(ex), FaultData.CreateFaultReason(ex));
            }
        }

        /// <summary>
        /// All five values are forwarded in the same order; the three Guids share a type and so do
        /// equipno and ycno, so a misordered call compiles silently.
        /// </summary>
        public void CreateBuildingAreaEnergyItem(Guid buildingAreaID, Guid areaID, Guid energyItemID, int equipno, int ycno)
        {
            try
            {
                buildingServiceImpl.CreateBuildingAreaEnergyItem(buildingAreaID, areaID, energyItemID, equipno, ycno);
            }
            catch (Exception ex)
            {
                throw new FaultException<FaultData>(FaultData.CreateFromException(ex), FaultData.CreateFaultReason(ex));
            }
        }

        public YCEnergyItemDataObjectList CreateYCEnergyItems(YCEnergyItemDataObjectList dataObjects)
        {
            try
            {
                return buildingServiceImpl.CreateYCEnergyItems(dataObjects);
            }
            catch (Exception ex)
            {
                throw new FaultException<FaultData>(FaultData.CreateFromException(ex), FaultData.CreateFaultReason(ex));
            }
        }

        /// <summary>
        /// Looks up by a single Guid named id; which record it identifies is decided by the wrapped
        /// implementation.
        /// </summary>
        public YCEnergyItemDataObjectList GetAreaYCEnergyItems(Guid id)
        {
            try
            {
                return buildingServiceImpl.GetAreaYCEnergyItems(id);
            }
            catch (Exception ex)
            {
                throw new FaultException<FaultData>(FaultData.CreateFromException(ex), FaultData.CreateFaultReason(ex));
            }
        }

        public YCEnergyItemDataObjectList UpdateYCEnergyItems(YCEnergyItemDataObjectList dataObjects)
        {
            try
            {
                return buildingServiceImpl.UpdateYCEnergyItems(dataObjects);
            }
            catch (Exception ex)
            {
                throw new FaultException<FaultData>(FaultData.CreateFromException(ex), FaultData.CreateFaultReason(ex));
            }
        }

        /// <summary>
        /// Like the other delete members, returns void and reports failure only through the fault.
        /// </summary>
        public void DeleteYCEnergyItems(IDList ids)
        {
            try
            {
                buildingServiceImpl.DeleteYCEnergyItems(ids);
            }
            catch (Exception ex)
            {
                throw new FaultException<FaultData>(FaultData.CreateFromException(ex), FaultData.CreateFaultReason(ex));
            }
        }

        #endregion
    }
}
