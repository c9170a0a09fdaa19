using System;

namespace AlarmCenter.Services.Energy.Models
{
    /// <summary>
    /// 能耗类型
    /// </summary>
    public class EnergyItem : AggregateRoot
    {
        /// <summary>
        /// 编码
        /// </summary>
        public string Code
        {
            get;
            set;
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get;
            set;
        }
        /// <summary>
        /// 父节点编码，用于表达分组关系
        /// </summary>
        public string ParentCode
        {
            get;
            set;
        }

        /// <summary>
        /// 仪表类型
        /// </summary>
        public string Type
        {
            get;
            set;
        }

        /// <summary>
        /// 测量单位
        /// </summary>
        public string Unit
        {
            get;
            set;
        }

        /// <summary>
        /// 公式
        /// </summary>
        public string Fml
        {
            get;
            set;
        }


        /// <summary>
        /// 状态
        /// </summary>
        public int State
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Links one measurement point, identified by device number plus telemetry number, to an energy
    /// item within an area.
    /// </summary>
    public class YCEnergyItem : AggregateRoot
    {
        public string EnergyItemID
        {
            get;
            set;
        }

        /// <summary>
        /// 区域ID
        /// </summary>
        public string AreaID
        {
            get;
            set;
        }

        /// <summary>
        /// 设备号
        /// </summary>
        public int EquipNo
        {
            get;
            set;
        }

        /// <summary>
        /// 能源遥测号
        /// </summary>
        public int YCNo
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Property names keep the lower-case underscore form so they match the stored column names
    /// when mapped.
    /// </summary>
    public class Equip : AggregateRoot
    {
        /// <summary>
        ///  设备编号
        /// </summary>
        public int equip_no
        {
            get;
            set;
        }

        /// <summary>
        /// 设备名称
        /// </summary>
        public string equip_nm
        {
            get;
            set;
        }
    }

    /// <summary>
    /// A measurement point is identified only by the pair of device number and telemetry number,
    /// not by either alone.
    /// </summary>
    public class Ycp : AggregateRoot
    {
        /// <summary>
        /// 设备编号
        /// </summary>
        public int equip_no
        {
            get;
            set;
        }

        /// <summary>
        /// 遥测编号
        /// </summary>
        public int yc_no
        {
            get;
            set;
        }

        /// <summary>
        /// 遥测名称
        /// </summary>
        public string yc_nm
        {
            get;
            set;
        }
    }
}
