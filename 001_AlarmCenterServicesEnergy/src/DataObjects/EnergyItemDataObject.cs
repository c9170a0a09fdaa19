/*
 * Describes an energy item for the service layer and forms a tree through Children, each child
 * being another object of the same type. Besides its own code, name, type, unit, formula and
 * state, an item carries an area ID plus EquipNo, EquipName, YCNo and YCName;
 * Bootstrapper.CreateMap maps it to and from EnergyItem.
 */
using System;
using System.Collections.Generic;

namespace AlarmCenter.Services.Energy.DataObjects
{
    public class EnergyItemDataObjectList : List<EnergyItemDataObject>
    {
    }
    /// <summary>
    /// 能耗项数据对象
    /// </summary>
    public class EnergyItemDataObject
    {
        string id;
        /// <summary>
        /// 唯一标识
        /// </summary>
        public string ID
        {
            get { return id; }
            set { id = value; }
        }
        string code;
        /// <summary>
        /// 编码
        /// </summary>
        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        string name;
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        string parentCode;
        /// <summary>
        /// 父节点编码
        /// </summary>
        public string ParentCode
        {
            get { return parentCode; }
            set { parentCode = value; }
        }

        string type;
        /// <summary>
        /// 能耗类型
        /// </summary>
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        string unit;
        /// <summary>
        /// 单位名称
        /// </summary>
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        /// <summary>
        /// The formula is kept as raw text; nothing in this class parses or evaluates it.
        /// </summary>
        string fml;
        /// <summary>
        /// 公式
        /// </summary>
        public string Fml
        {
            get { return fml; }
            set { fml = value; }
        }

        int state;
        /// <summary>
        /// 状态
        /// </summary>
        public int State
        {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// Created with the object and exposed without a setter, so Children is never null and is
        /// filled by adding to it; code that needs another list must copy items in rather than
        /// assign one.
        /// </summary>
        EnergyItemDataObjectList children = new EnergyItemDataObjectList();
        public EnergyItemDataObjectList Children
        {
            get { return children; }
        }

        /// <summary>
        /// AreaID is a string, while the building service takes area IDs as Guid.
        /// </summary>
        string areaID;
        /// <summary>
        /// 区域ID
        /// </summary>
        public string AreaID
        {
            get { return areaID; }
            set { areaID = value; }
        }

        /// <summary>
        /// EquipNo and YCNo are ints matching the equipno and ycno ints that
        /// CreateBuildingAreaEnergyItem takes, and read as 0 when unset.
        /// </summary>
        int equipNo;
        /// <summary>
        /// 设备编号
        /// </summary>
        public int EquipNo
        {
            get { return equipNo; }
            set { equipNo = value; }
        }

        string equipName;
        /// <summary>
        /// 设备名称
        /// </summary>
        public string EquipName
        {
            get { return equipName; }
            set { equipName = value; }
        }

        int ycNo;
        /// <summary>
        /// 遥测编号
        /// </summary>
        public int YCNo
        {
            get { return ycNo; }
            set { ycNo = value; }
        }

        string ycName;
        /// <summary>
        /// 遥测名称
        /// </summary>
        public string YCName
        {
            get { return ycName; }
            set { ycName = value; }
        }
    }
}
