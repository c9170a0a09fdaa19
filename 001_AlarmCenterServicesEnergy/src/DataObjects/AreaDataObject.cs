/*
 * Carries an area across the service boundary with its ID, name and parent ID all held as strings;
 * Bootstrapper.CreateMap maps it to and from Area, and AreaDataObjectList is the list form the
 * building service takes and returns.
 */
using System.Collections.Generic;

namespace AlarmCenter.Services.Energy.DataObjects
{
    public class AreaDataObjectList : List<AreaDataObject>
    {
    }
    /// <summary>
    /// 区域数据对象。
    /// </summary>
    public class AreaDataObject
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

        string name;
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        string parentID;
        /// <summary>
        /// parentID
        /// </summary>
        public string ParentID
        {
            get { return parentID; }
            set { parentID = value; }
        }
    }
}
