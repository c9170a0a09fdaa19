using System;

namespace AlarmCenter.Services.Energy.DataObjects
{
    /// <summary>
    /// 历史数据: one value at one time.
    /// </summary>
    public class HistoricalDataObject
    {
        public DateTime Time { get; set; }

        public double Value { get; set; }
    }

    /// <summary>
    /// Two series side by side, for comparing a range with another.
    /// </summary>
    public class HistoricalComparisonDataObject
    {
        public HistoricalDataObjectList Data1 { get; set; }

        public HistoricalDataObjectList Data2 { get; set; }
    }

    /// <summary>
    /// The series of one energy item.
    /// </summary>
    public class EnergyHistoricalDataObject
    {
        public string EnergyItemID { get; set; }

        public HistoricalDataObjectList Data { get; set; } = new HistoricalDataObjectList();
    }
}
