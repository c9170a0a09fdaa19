/*
 * Holds a building's descriptive record as plain settable properties with no validation. They
 * cover naming and ownership, location, build year and floor counts, floor areas, air and heating
 * types, envelope materials, and creation and acceptance fields. Equality comes from
 * AggregateRoot's string id, so two Buildings with the same ID compare equal even if every other
 * property differs.
 */
using System;

namespace AlarmCenter.Services.Energy.Models
{
    public class Building : AggregateRoot
    {
        // 建筑基本信息
        public string BuildCode { get; set; }
        public string Name { get; set; }
        public string AliasName { get; set; }
        public string Owner { get; set; }
        public int State { get; set; }
        public string DistrictCode { get; set; }
        public string BuildAddr { get; set; }
        /// <summary>
        /// Long and Lat are single-precision floats, which hold about seven significant digits.
        /// </summary>
        public float Long { get; set; }
        public float Lat { get; set; }
        public int BuildYear { get; set; }
        public int UpFloor { get; set; }
        public int DownFloor { get; set; }
        public string FuncCode { get; set; }
        public float TotalArea { get; set; }
        public float AirArea { get; set; }
        public float HeatArea { get; set; }
        public string AirType { get; set; }
        public string HeatType { get; set; }
        public float BodyCoef { get; set; }
        public string StruType { get; set; }
        public string WallMatType { get; set; }
        public string WallWarmType { get; set; }
        public string WallWinType { get; set; }
        public string GlassType { get; set; }
        public string WinFrameType { get; set; }
        public bool IsStandard { get; set; }
        public string DesignDept { get; set; }
        public string WorkDept { get; set; }
        public DateTime CreateTime { get; set; }
        public string CreateUser { get; set; }
        public DateTime MonitorDate { get; set; }
        public DateTime AcceptDate { get; set; }
    }
}
