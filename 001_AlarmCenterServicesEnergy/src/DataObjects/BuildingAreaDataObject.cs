/*
 * Holds one pairing of a building and an area, with its own ID and both linked IDs as strings; it
 * maps to and from BuildingArea, and SetBuildingArea on the building service returns one of these.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace AlarmCenter.Services.Energy.DataObjects
{
    public class BuildingAreaDataObjectList : List<BuildingAreaDataObject>
    {

    }
    public class BuildingAreaDataObject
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

        string buildingID;
        /// <summary>
        /// buildingID
        /// </summary>
        public string BuildingID
        {
            get { return buildingID; }
            set { buildingID = value; }
        }
        string areaID;
        /// <summary>
        /// areaID
        /// </summary>
        public string AreaID
        {
            get { return areaID; }
            set { areaID = value; }
        }
    }
}
