/*
 * Serves energy figures for buildings, building areas and areas, along with per-unit-time,
 * per-square-metre and per-capita figures and their industry, national and enterprise benchmarks.
 * Most methods return a new object holding a constant value and do not read their arguments. The
 * historical methods share one 24-point hourly series from GetTempData1, and the comparison
 * methods pair it with the steeper GetTempData2 series. Only GetAllEnergyHistoricalDataOfAreas
 * queries a repository: it loads the YC energy items of each area and generates an hourly series
 * for each item over the requested range. The repository context goes to ApplicationService's
 * constructor, and the class carries AlarmCenterServiceImpl naming IEnergyDataService.
 */
using AlarmCenter.Services.Energy.DataObjects;
using AlarmCenter.Services.Energy.Models;
using AlarmCenter.Services.Energy.Repositories;
using AlarmCenter.Services.Energy.ServiceContracts;
using AlarmCenter.Services.Extensions;
using AlarmCenter.Services.Repositories;
using AlarmCenter.Services.Specifications;
using System;

namespace AlarmCenter.Services.Energy.Implementation
{
    /// <summary>
    /// 用能数据服务
    /// </summary>
    [AlarmCenterServiceImpl(typeof(IEnergyDataService))]
    public class EnergyDataServiceImpl(
        IRepositoryContext context,
        IBuildingRepository buildingRepository,
        IAreaRepository areaRepository,
        IBuildingAreaRepository buildingAreaRepository,
         IYCEnergyItemRepository ycEnergyItemRepository,
        IEnergyItemRepository energyItemRepository,
        IEquipRepository equipRepository,
        IYcpRepository ycpRepository) : ApplicationService(context), IEnergyDataService
    {
        #region 用能数据服务
        #region Building

        /// <summary>
        /// Returns a new object with Value fixed at 100, so every building and energy item gives
        /// the same figure.
        /// </summary>
        public EnergyDataObject GetBuildingEnergyData(Guid buildingID, Guid energyItemID)
        {
            return new EnergyDataObject()
            {
                Value = 100,
            };
        }

        /// <summary>
        /// Also returns 100, which matches GetBuildingEnergyData; no date arithmetic is done, so
        /// nothing separates yesterday from today here.
        /// </summary>
        public EnergyDataObject GetBuildingEnergyDataOfYesterday(Guid buildingID, Guid energyItemID)
        {
            return new EnergyDataObject()
            {
                Value = 100,
            };
        }

        /// <summary>
        /// The range and interval do not shape the result: it is always the 24 hourly points of
        /// GetTempData1. A request for a week at daily interval still gets one day of hourly
        /// values.
        /// </summary>
        public HistoricalDataObjectList GetBuildingEnergyHistoricalData(Guid buildingID, Guid energyItemID, DateTime startTime, DateTime endTime, int interval)
        {
            return GetTempData1();
        }

        /// <summary>
        /// The returned Data1/Data2 pair comes from GetHistoricalComparisonData, not from the
        /// arguments. It is identical to what GetBuildingEnergyDataOfLink returns, so the two
        /// comparisons have the same data.
        /// </summary>
        public HistoricalComparisonDataObject GetBuildingEnergyDataOfYearOneYear(Guid buildingID, Guid energyItemID, DateTime startTime, DateTime endTime, int interval)
        {
            return GetHistoricalComparisonData();
        }

        /// <summary>
        /// Returns the same fixed pair as the year-on-year method: Data1 runs from 1 to 24 and
        /// Data2 from 1 to 60 over the same 24 hours.
        /// </summary>
        public HistoricalComparisonDataObject GetBuildingEnergyDataOfLink(Guid buildingID, Guid energyItemID, DateTime startTime, DateTime endTime, int interval)
        {
            return GetHistoricalComparisonData();
        }

        #endregion
        #region BuildingArea

        /// <summary>
        /// Mirrors GetBuildingEnergyData for an area: a fixed Value of 100 whatever the area or
        /// energy item.
        /// </summary>
        public EnergyDataObject GetBuildingAreaEnergyData(Guid areaID, Guid energyItemID)
        {
            return new EnergyDataObject()
            {
                Value = 100,
            };
        }

        /// <summary>
        /// Fixed at 100, the same as the area's current figure.
        /// </summary>
        public EnergyDataObject GetBuildingAreaEnergyDataOfYesterday(Guid areaID, Guid energyItemID)
        {
            return new EnergyDataObject()
            {
                Value = 100,
            };
        }

        /// <summary>
        /// Like the building version, returns GetTempData1's single day of hourly points whatever
        /// the range or interval.
        /// </summary>
        public HistoricalDataObjectList GetBuildingAreaEnergyHistoricalData(Guid areaID, Guid energyItemID, DateTime startTime, DateTime endTime, int interval)
        {
            return GetTempData1();
        }

        /// <summary>
        /// Shares GetHistoricalComparisonData with every other comparison method, so building and
        /// area comparisons return equal data.
        /// </summary>
        public HistoricalComparisonDataObject GetBuildingAreaEnergyDataOfYearOneYear(Guid areaID, Guid energyItemID, DateTime startTime, DateTime endTime, int interval)
        {
            return GetHistoricalComparisonData();
        }

        /// <summary>
        /// Same fixed comparison pair as the year-on-year method for areas.
        /// </summary>
        public HistoricalComparisonDataObject GetBuildingAreaEnergyDataOfLink(Guid areaID, Guid energyItemID, DateTime startTime, DateTime endTime, int interval)
        {
            return GetHistoricalComparisonData();
        }

        #endregion
        #region Area

        /// <summary>
        /// Builds one entry per area id, in the order given, holding one generated series per YC
        /// energy item found for that area. An empty areaIDs gives an empty list. An area with no
        /// matching items still gets an entry, with an empty EnergyDatas. Each item's values are
        /// its position within the area plus the hour offset.
        /// </summary>
        public AreaHistoricalDataObjectList GetAllEnergyHistoricalDataOfAreas(IDList areaIDs, DateTime startTime, DateTime endTime, int type)
        {
            // Starts empty; an entry is added only after its area's items have all been processed.
            AreaHistoricalDataObjectList areaHistoricalDataObjects = [];
            foreach (var areaID in areaIDs)
            {
                AreaHistoricalDataObject areaHistoricalDataObject = new()
                {
                    AreaID = areaID
                };
                // The lambda given to Specification.Eval captures this local. FindAll therefore
                // returns only the items whose AreaID equals the current id.
                var areaIDString = areaID;
                var energyItems = ycEnergyItemRepository.FindAll(Specification<YCEnergyItem>.Eval(yei=>yei.AreaID == areaIDString));
                // Counts the items within the current area and restarts at 0 for each area. It
                // shifts each item's values, so the first item starts at 0, the second at 1, and
                // so on.
                int index = 0;
                foreach (var energyItem in energyItems)
                {
                    var energyItemID = energyItem.EnergyItemID;
                    EnergyHistoricalDataObject energyHistoricalDataObject = new()
                    {
                        EnergyItemID = energyItemID
                    };
                    // The loop runs while i is below TotalHours, so a fractional span rounds up:
                    // 2.5 hours gives points for i = 0, 1 and 2. If end is at or before start,
                    // TotalHours is at most 0 and the item's Data stays empty.
                    var xx = endTime - startTime;
                    for (int i = 0; i < xx.TotalHours; i++)
                    {
                        // Each point sits i hours after startTime with Value index + i. For
                        // example, the second item (index 1) starting at 08:00 over three hours
                        // gives 08:00→1, 09:00→2 and 10:00→3.
                        energyHistoricalDataObject.Data.Add(new HistoricalDataObject()
                        {
                            Time = startTime.AddHours(i),
                            Value = index + i
                        });
                    }
                    // Incremented after the series is built, so the next item in the same area is
                    // offset by one more.
                    index++;
                    // Data and EnergyDatas are added to without being assigned here. The loops
                    // therefore rely on these objects exposing non-null collections from
                    // construction.
                    areaHistoricalDataObject.EnergyDatas.Add(energyHistoricalDataObject);
                }
                areaHistoricalDataObjects.Add(areaHistoricalDataObject);
            }
            return areaHistoricalDataObjects;
        }
        #endregion
        #endregion

        /// <summary>
        /// Builds a new list of 24 points, one per hour of a single day from 00:00 to 23:00. The
        /// values rise by one each hour, so each equals its hour plus one (13:00 → 14). It serves
        /// the building and area historical methods and is Data1 of every comparison.
        /// </summary>
        public HistoricalDataObjectList GetTempData1()
        {
            return [
                new HistoricalDataObject()
                {
                    // DateTime.Parse runs on every call, using the current culture. With no offset
                    // in the strings, each result has DateTimeKind.Unspecified.
                    Time = DateTime.Parse("2016-1-1 00:00:00"),
                    Value = 1
                },
                  new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 01:00:00"),
                    Value = 2
                },
                    new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 02:00:00"),
                    Value = 3
                },
                      new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 03:00:00"),
                    Value = 4
                },
                        new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 04:00:00"),
                    Value = 5
                },
                          new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 05:00:00"),
                    Value = 6
                },
                            new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 06:00:00"),
                    Value = 7
                },
                              new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 07:00:00"),
                    Value = 8
                },
                                new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 08:00:00"),
                    Value = 9
                },
                                  new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 09:00:00"),
                    Value = 10
                },
                                    new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 10:00:00"),
                    Value = 11
                },
                                      new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 11:00:00"),
                    Value = 12
                },
                                        new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 12:00:00"),
                    Value = 13
                },
                                          new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 13:00:00"),
                    Value = 14
                },
                                            new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 14:00:00"),
                    Value = 15
                },
                                              new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 15:00:00"),
                    Value = 16
                },
                                                new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 16:00:00"),
                    Value = 17
                },
                                                  new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 17:00:00"),
                    Value = 18
                },
                                                    new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 18:00:00"),
                    Value = 19
                },
                                                      new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 19:00:00"),
                    Value = 20
                },
                                                        new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 20:00:00"),
                    Value = 21
                },
                                                          new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 21:00:00"),
                    Value = 22
                },
                                                            new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 22:00:00"),
                    Value = 23
                },
                                                             new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 23:00:00"),
                    Value = 24
                },
            ];
        }

        /// <summary>
        /// Uses the same 24 hourly timestamps as GetTempData1, but its values climb unevenly from 1
        /// to 60. At each hour the value is equal to or above GetTempData1's: both are 1 and 2 for
        /// the first two hours, and at 12:00 it is 21 against 13.
        /// </summary>
        private HistoricalDataObjectList GetTempData2()
        {
            return [
                new HistoricalDataObject()
                {
                    // The timestamps line up one-to-one with GetTempData1, so index i of Data1 and
                    // Data2 refers to the same hour, which a pointwise comparison needs.
                    Time = DateTime.Parse("2016-1-1 00:00:00"),
                    Value = 1
                },
                  new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 01:00:00"),
                    Value = 2
                },
                    new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 02:00:00"),
                    Value = 4
                },
                      new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 03:00:00"),
                    Value = 5
                },
                        new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 04:00:00"),
                    Value = 6
                },
                          new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 05:00:00"),
                    Value = 8
                },
                            new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 06:00:00"),
                    Value = 10
                },
                              new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 07:00:00"),
                    Value = 12
                },
                                new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 08:00:00"),
                    Value = 14
                },
                                  new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 09:00:00"),
                    Value = 16
                },
                                    new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 10:00:00"),
                    Value = 17
                },
                                      new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 11:00:00"),
                    Value = 19
                },
                                        new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 12:00:00"),
                    Value = 21
                },
                                          new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 13:00:00"),
                    Value = 22
                },
                                            new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 14:00:00"),
                    Value = 23
                },
                                              new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 15:00:00"),
                    Value = 25
                },
                                                new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 16:00:00"),
                    Value = 28
                },
                                                  new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 17:00:00"),
                    Value = 30
                },
                                                    new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 18:00:00"),
                    Value = 32
                },
                                                      new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 19:00:00"),
                    Value = 39
                },
                                                        new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 20:00:00"),
                    Value = 41
                },
                                                          new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 21:00:00"),
                    Value = 44
                },
                                                            new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 22:00:00"),
                    Value = 55
                },
                                                             new HistoricalDataObject()
                {
                    Time = DateTime.Parse("2016-1-1 23:00:00"),
                    Value = 60
                },
            ];
        }

        /// <summary>
        /// Both lists are rebuilt on each call, so a caller that changes Data1 or Data2 does not
        /// affect later results.
        /// </summary>
        private HistoricalComparisonDataObject GetHistoricalComparisonData()
        {
            return new HistoricalComparisonDataObject()
            {
                Data1 = GetTempData1(),
                Data2 = GetTempData2(),
            };
        }

        /// <summary>
        /// Fixed at 800 for any building and range. Against the benchmarks below (industry 500,
        /// national 700, enterprise 600), this figure is above all three.
        /// </summary>
        public EnergyDataObject GetEnergyPerUnitTime(Guid buildingID, DateTime startTime, DateTime endTime)
        {
            return new EnergyDataObject()
            {
                Value = 800,
            };
        }

        /// <summary>
        /// Industry benchmark for energy per unit time, fixed at 500 for any range.
        /// </summary>
        public EnergyDataObject GetEnergyPerUnitTimeOfIndustryStandard(DateTime startTime, DateTime endTime)
        {
            return new EnergyDataObject()
            {
                Value = 500,
            };
        }

        /// <summary>
        /// National benchmark for energy per unit time, fixed at 700.
        /// </summary>
        public EnergyDataObject GetEnergyPerUnitTimeOfNationalStandard(DateTime startTime, DateTime endTime)
        {
            return new EnergyDataObject()
            {
                Value = 700,
            };
        }

        /// <summary>
        /// Enterprise benchmark for energy per unit time, fixed at 600.
        /// </summary>
        public EnergyDataObject GetEnergyPerUnitTimeOfEnterpriseStandard(DateTime startTime, DateTime endTime)
        {
            return new EnergyDataObject()
            {
                Value = 600,
            };
        }

        /// <summary>
        /// Fixed at 100 per square metre. The benchmarks that follow are 101, 120 and 110, so this
        /// value is below each of them.
        /// </summary>
        public EnergyDataObject GetEnergyPerSqm(Guid buildingID, DateTime startTime, DateTime endTime)
        {
            return new EnergyDataObject()
            {
                Value = 100,
            };
        }

        /// <summary>
        /// Industry benchmark per square metre, fixed at 101.
        /// </summary>
        public EnergyDataObject GetEnergyPerSqmOfIndustryStandard(DateTime startTime, DateTime endTime)
        {
            return new EnergyDataObject()
            {
                Value = 101,
            };
        }

        /// <summary>
        /// National benchmark per square metre, fixed at 120.
        /// </summary>
        public EnergyDataObject GetEnergyPerSqmOfNationalStandard(DateTime startTime, DateTime endTime)
        {
            return new EnergyDataObject()
            {
                Value = 120,
            };
        }

        /// <summary>
        /// Enterprise benchmark per square metre, fixed at 110.
        /// </summary>
        public EnergyDataObject GetEnergyPerSqmOfEnterpriseStandard(DateTime startTime, DateTime endTime)
        {
            return new EnergyDataObject()
            {
                Value = 110,
            };
        }

        /// <summary>
        /// Fixed at 130 per capita, above the industry (90), national (101) and enterprise (120)
        /// benchmarks that follow.
        /// </summary>
        public EnergyDataObject GetEnergyPerCapita(Guid buildingID, DateTime startTime, DateTime endTime)
        {
            return new EnergyDataObject()
            {
                Value = 130,
            };
        }

        /// <summary>
        /// Industry benchmark per capita, fixed at 90.
        /// </summary>
        public EnergyDataObject GetEnergyPerCapitaOfIndustryStandard(DateTime startTime, DateTime endTime)
        {
            return new EnergyDataObject()
            {
                Value = 90,
            };
        }

        /// <summary>
        /// National benchmark per capita, fixed at 101.
        /// </summary>
        public EnergyDataObject GetEnergyPerCapitaOfNationalStandard(DateTime startTime, DateTime endTime)
        {
            return new EnergyDataObject()
            {
                Value = 101,
            };
        }

        /// <summary>
        /// Enterprise benchmark per capita, fixed at 120.
        /// </summary>
        public EnergyDataObject GetEnergyPerCapitaOfEnterpriseStandard(DateTime startTime, DateTime endTime)
        {
            return new EnergyDataObject()
            {
                Value = 120,
            };
        }
    }
}
