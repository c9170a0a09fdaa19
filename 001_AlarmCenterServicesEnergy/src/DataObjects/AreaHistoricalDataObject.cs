using System.Collections.Generic;

namespace AlarmCenter.Services.Energy.DataObjects
{
    public class AreaHistoricalDataObjectList : List<AreaHistoricalDataObject>
    {
    }

    /// <summary>
    /// The series of the energy items linked in one area.
    /// </summary>
    public class AreaHistoricalDataObject
    {
        public string AreaID { get; set; }

        public List<EnergyHistoricalDataObject> EnergyDatas { get; set; } = new List<EnergyHistoricalDataObject>();
    }
}
