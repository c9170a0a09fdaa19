/*
 * Carries the descriptive fields of a building across the service boundary as plain properties
 * over private fields, with no validation or logic. Bootstrapper.CreateMap maps it to and from the
 * Building model, and AutoMapper pairs members by name, so renaming a property here leaves it
 * unmapped unless Building changes too. Value-type members (int, float, bool and AcceptDate) read
 * as 0, false or DateTime.MinValue when unset, so an unset value cannot be told apart from a real
 * zero; only CreateTime and MonitorDate can be null.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace AlarmCenter.Services.Energy.DataObjects
{
    public class BuildingDataObjectList : List<BuildingDataObject>
    {

    }
    public class BuildingDataObject
    {
        /// <summary>
        /// ID is a string although service calls such as GetBuildingAreas take a Guid, so a caller
        /// converts it, for example with Guid.Parse, before those calls.
        /// </summary>
        string id;
        /// <summary>
        /// 唯一标识
        /// </summary>
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        string buildCode;
        /// <summary>
        /// 建筑编码
        /// </summary>
        public string BuildCode
        {
            get { return buildCode; }
            set { buildCode = value; }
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

        string aliasName;
        /// <summary>
        /// 别名
        /// </summary>
        public string AliasName
        {
            get { return aliasName; }
            set { aliasName = value; }
        }
        string owner;
        /// <summary>
        /// 机构码
        /// </summary>
        public string Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        /// <summary>
        /// State is a bare int; nothing here limits its range or names its values.
        /// </summary>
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
        /// DistrictCode, like FuncCode below, is kept as a string, so leading zeros in a code
        /// survive, which an int would drop.
        /// </summary>
        string districtCode;
        /// <summary>
        /// 行政区域码
        /// </summary>
        public string DistrictCode
        {
            get { return districtCode; }
            set { districtCode = value; }
        }

        string buildAddr;
        /// <summary>
        /// 地址
        /// </summary>
        public string BuildAddr
        {
            get { return buildAddr; }
            set { buildAddr = value; }
        }

        /// <summary>
        /// Longitude and latitude are single-precision floats, which keep about seven significant
        /// digits: near 116 degrees the step between representable values is about 0.0000076, so
        /// 116.123456 is stored as roughly 116.12346.
        /// </summary>
        float lg;
        /// <summary>
        /// 经度
        /// </summary>
        public float Long
        {
            get { return lg; }
            set { lg = value; }
        }

        float lat;
        /// <summary>
        /// 纬度
        /// </summary>
        public float Lat
        {
            get { return lat; }
            set { lat = value; }
        }

        /// <summary>
        /// BuildYear is a plain int, so an unset year reads as 0.
        /// </summary>
        int buildYear;
        /// <summary>
        /// 建筑年份
        /// </summary>
        public int BuildYear
        {
            get { return buildYear; }
            set { buildYear = value; }
        }
        /// <summary>
        /// Floor counts above and below ground are separate ints with no check that either is
        /// non-negative.
        /// </summary>
        int upFloor;
        /// <summary>
        /// 地上楼层数
        /// </summary>
        public int UpFloor
        {
            get { return upFloor; }
            set { upFloor = value; }
        }
        int downFloor;
        /// <summary>
        /// 地下楼层数
        /// </summary>
        public int DownFloor
        {
            get { return downFloor; }
            set { downFloor = value; }
        }

        string funcCode;
        /// <summary>
        /// 建筑功能分类码
        /// </summary>
        public string FuncCode
        {
            get { return funcCode; }
            set { funcCode = value; }
        }
        /// <summary>
        /// The three areas are floats with no check that AirArea or HeatArea stays within
        /// TotalArea.
        /// </summary>
        float totalArea;
        /// <summary>
        /// 总面积
        /// </summary>
        public float TotalArea
        {
            get { return totalArea; }
            set { totalArea = value; }
        }
        float airArea;
        /// <summary>
        /// 空调面积
        /// </summary>
        public float AirArea
        {
            get { return airArea; }
            set { airArea = value; }
        }
        float heatArea;
        /// <summary>
        /// 采暖面积
        /// </summary>
        public float HeatArea
        {
            get { return heatArea; }
            set { heatArea = value; }
        }
        /// <summary>
        /// The type fields from AirType through WinFrameType are free strings; no list of allowed
        /// codes is checked here.
        /// </summary>
        string airType;
        /// <summary>
        /// 空调类型
        /// </summary>
        public string AirType
        {
            get { return airType; }
            set { airType = value; }
        }

        string heatType;
        /// <summary>
        /// 采暖类型
        /// </summary>
        public string HeatType
        {
            get { return heatType; }
            set { heatType = value; }
        }

        /// <summary>
        /// BodyCoef is a float like the areas and is stored exactly as given, with no range
        /// enforced here.
        /// </summary>
        float bodyCoef;
        /// <summary>
        /// 体型系数
        /// </summary>
        public float BodyCoef
        {
            get { return bodyCoef; }
            set { bodyCoef = value; }
        }
        string struType;
        /// <summary>
        /// 结构类型
        /// </summary>
        public string StruType
        {
            get { return struType; }
            set { struType = value; }
        }
        string wallMatType;
        /// <summary>
        /// 外墙材料类型
        /// </summary>
        public string WallMatType
        {
            get { return wallMatType; }
            set { wallMatType = value; }
        }
        string wallWarmType;
        /// <summary>
        /// 外墙保温类型
        /// </summary>
        public string WallWarmType
        {
            get { return wallWarmType; }
            set { wallWarmType = value; }
        }
        string wallWinType;
        /// <summary>
        /// 外窗类型
        /// </summary>
        public string WallWinType
        {
            get { return wallWinType; }
            set { wallWinType = value; }
        }

        string glassType;
        /// <summary>
        /// 玻璃类别
        /// </summary>
        public string GlassType
        {
            get { return glassType; }
            set { glassType = value; }
        }
        string winFrameType;
        /// <summary>
        /// 窗框类型
        /// </summary>
        public string WinFrameType
        {
            get { return winFrameType; }
            set { winFrameType = value; }
        }

        /// <summary>
        /// A bool, so an object that never sets it reads as false.
        /// </summary>
        bool isStandard;
        /// <summary>
        /// 是否低能耗建筑
        /// </summary>
        public bool IsStandard
        {
            get { return isStandard; }
            set { isStandard = value; }
        }

        string designDept;
        /// <summary>
        /// 设计单位
        /// </summary>
        public string DesignDept
        {
            get { return designDept; }
            set { designDept = value; }
        }
        string workDept;
        /// <summary>
        /// 施工单位
        /// </summary>
        public string WorkDept
        {
            get { return workDept; }
            set { workDept = value; }
        }

        /// <summary>
        /// CreateTime is nullable, so null means the time was never supplied; MonitorDate below
        /// works the same way.
        /// </summary>
        DateTime? createTime;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime
        {
            get { return createTime; }
            set { createTime = value; }
        }


        string createUser;
        /// <summary>
        /// 创建人
        /// </summary>
        public string CreateUser
        {
            get { return createUser; }
            set { createUser = value; }
        }
        DateTime? monitorDate;
        /// <summary>
        /// 投入监控日期
        /// </summary>
        public DateTime? MonitorDate
        {
            get { return monitorDate; }
            set { monitorDate = value; }
        }
        /// <summary>
        /// AcceptDate alone among the dates is non-nullable; unset, it reads and is sent as
        /// DateTime.MinValue, which a reader can only tell from a real date by comparing with
        /// MinValue.
        /// </summary>
        DateTime acceptDate;
        /// <summary>
        /// 验收日期
        /// </summary>
        public DateTime AcceptDate
        {
            get { return acceptDate; }
            set { acceptDate = value; }
        }
    }
}
