/*
 * WCF service contract for reading energy consumption for a building or a building area, each
 * paired with an energy item. It offers current, yesterday's and historical values, along with
 * comparison results named YearOneYear and Link. Historical series are bounded by start and end
 * times plus an integer interval. Only members marked OperationContract form part of the WCF
 * contract, and the per-unit-time, per-square-metre and per-capita members at the end carry no
 * such attribute.
 */
using System;
using System.ServiceModel;
using AlarmCenter.Services.DataObjects;
using AlarmCenter.Services.Energy.DataObjects;

namespace AlarmCenter.Services.Energy.ServiceContracts
{
    [ServiceContract(Namespace = "http://www.quanetro.com")]
    public interface IEnergyDataService : IAlarmCenterServiceContract
    {
        /// <summary>
        /// Building-level reads are keyed by building id and energy item id; the area-level group
        /// below mirrors them with an area id.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(FaultData))]
        EnergyDataObject GetBuildingEnergyData(Guid buildingID, Guid energyItemID);

        [OperationContract]
        [FaultContract(typeof(FaultData))]
        EnergyDataObject GetBuildingEnergyDataOfYesterday(Guid buildingID, Guid energyItemID);

        [OperationContract]
        [FaultContract(typeof(FaultData))]
        HistoricalDataObjectList GetBuildingEnergyHistoricalData(
            Guid buildingID, Guid energyItemID, DateTime startTime, DateTime endTime, int interval);

        /// <summary>
        /// Both comparison operations take the same window and interval as the historical query and
        /// return a HistoricalComparisonDataObject instead of a plain list.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(FaultData))]
        HistoricalComparisonDataObject GetBuildingEnergyDataOfYearOneYear(
            Guid buildingID, Guid energyItemID, DateTime startTime, DateTime endTime, int interval);

        [OperationContract]
        [FaultContract(typeof(FaultData))]
        HistoricalComparisonDataObject GetBuildingEnergyDataOfLink(
            Guid buildingID, Guid energyItemID, DateTime startTime, DateTime endTime, int interval);

        [OperationContract]
        [FaultContract(typeof(FaultData))]
        EnergyDataObject GetBuildingAreaEnergyData(Guid areaID, Guid energyItemID);

        [OperationContract]
        [FaultContract(typeof(FaultData))]
        EnergyDataObject GetBuildingAreaEnergyDataOfYesterday(Guid areaID, Guid energyItemID);

        [OperationContract]
        [FaultContract(typeof(FaultData))]
        HistoricalDataObjectList GetBuildingAreaEnergyHistoricalData(
            Guid areaID, Guid energyItemID, DateTime startTime, DateTime endTime, int interval);

        /// <summary>
        /// Unlike the other area reads, this takes a list of area ids and an integer type in place
        /// of an energy item and interval, and returns one AreaHistoricalDataObjectList.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(FaultData))]
        AreaHistoricalDataObjectList GetAllEnergyHistoricalDataOfAreas(
            IDList areaIDs, DateTime startTime, DateTime endTime, int type);

        [OperationContract]
        [FaultContract(typeof(FaultData))]
        HistoricalComparisonDataObject GetBuildingAreaEnergyDataOfYearOneYear(
            Guid areaID, Guid energyItemID, DateTime startTime, DateTime endTime, int interval);

        [OperationContract]
        [FaultContract(typeof(FaultData))]
        HistoricalComparisonDataObject GetBuildingAreaEnergyDataOfLink(
            Guid areaID, Guid energyItemID, DateTime startTime, DateTime endTime, int interval);

        /// <summary>
        /// These twelve members lack OperationContract, so WCF does not expose them to remote
        /// clients. Each measure comes as a building-specific value plus Industry, National and
        /// Enterprise standard variants that take only the time window.
        /// </summary>
        EnergyDataObject GetEnergyPerUnitTime(Guid buildingID, DateTime startTime, DateTime endTime);

        EnergyDataObject GetEnergyPerUnitTimeOfIndustryStandard(DateTime startTime, DateTime endTime);

        EnergyDataObject GetEnergyPerUnitTimeOfNationalStandard(DateTime startTime, DateTime endTime);

        EnergyDataObject GetEnergyPerUnitTimeOfEnterpriseStandard(DateTime startTime, DateTime endTime);

        EnergyDataObject GetEnergyPerSqm(Guid buildingID, DateTime startTime, DateTime endTime);

        EnergyDataObject GetEnergyPerSqmOfIndustryStandard(DateTime startTime, DateTime endTime);

        EnergyDataObject GetEnergyPerSqmOfNationalStandard(DateTime startTime, DateTime endTime);

        EnergyDataObject GetEnergyPerSqmOfEnterpriseStandard(DateTime startTime, DateTime endTime);

        EnergyDataObject GetEnergyPerCapita(Guid buildingID, DateTime startTime, DateTime endTime);

        EnergyDataObject GetEnergyPerCapitaOfIndustryStandard(DateTime startTime, DateTime endTime);

        EnergyDataObject GetEnergyPerCapitaOfNationalStandard(DateTime startTime, DateTime endTime);

        EnergyDataObject GetEnergyPerCapitaOfEnterpriseStandard(DateTime startTime, DateTime endTime);
    }
}
