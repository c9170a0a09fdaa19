using System.Collections.Generic;

namespace AlarmCenter.Services.Energy.DataObjects
{
    /// <summary>
    /// 历史数据集合类型
    /// </summary>
    public class HistoricalDataObjectList : List<HistoricalDataObject>
    {
    }
}
