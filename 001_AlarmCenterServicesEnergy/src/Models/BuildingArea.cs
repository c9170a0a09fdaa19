/*
 * Links a building to an area by storing their string ids.
 */
using System;

namespace AlarmCenter.Services.Energy.Models
{
    public class BuildingArea : AggregateRoot
    {
        public string BuildingID { get; set; }
        public string AreaID { get; set; }

        /// <summary>
        /// Leaves id, BuildingID and AreaID null until they are set, so GetHashCode throws until ID
        /// is set.
        /// </summary>
        public BuildingArea()
        {

        }

        /// <summary>
        /// 创建建筑楼层实例...
        /// </summary>
        public BuildingArea(string buildingID, string areaID)
        {
            base.id = Guid.NewGuid().ToString();
            this.BuildingID = buildingID;
            this.AreaID = areaID;
        }

        /// <summary>
        /// Each call gets a fresh random id, so creating the same building–area pair twice yields
        /// two unequal links.
        /// </summary>
        public static BuildingArea CreateBuildingArea(Building building, Area area)
        {
            return new BuildingArea(building.ID, area.ID);
        }
    }
}
