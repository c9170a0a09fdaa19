using System.Collections.Generic;

namespace AlarmCenter.Services.Energy.DataObjects
{
    /// <summary>
    /// Named collection type for the links of measuring points to energy items.
    /// </summary>
    public class YCEnergyItemDataObjectList : List<YCEnergyItemDataObject>
    {
    }

    /// <summary>
    /// One measuring point (device number plus telemetry number) linked to an energy item within
    /// an area; AutoMapper maps it from YCEnergyItem and back.
    /// </summary>
    public class YCEnergyItemDataObject
    {
        /// <summary>
        /// 唯一标识
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// 能耗项ID
        /// </summary>
        public string EnergyItemID { get; set; }

        /// <summary>
        /// 区域ID
        /// </summary>
        public string AreaID { get; set; }

        /// <summary>
        /// 设备号
        /// </summary>
        public int EquipNo { get; set; }

        /// <summary>
        /// 遥测号
        /// </summary>
        public int YCNo { get; set; }

        /// <summary>
        /// 设备名称, from Equip
        /// </summary>
        public string EquipName { get; set; }

        /// <summary>
        /// 遥测名称, from Ycp
        /// </summary>
        public string YCName { get; set; }

        /// <summary>
        /// The linked energy item, or null when its ID matches no item.
        /// </summary>
        public EnergyItemDataObject EnergyItem { get; set; }
    }
}
