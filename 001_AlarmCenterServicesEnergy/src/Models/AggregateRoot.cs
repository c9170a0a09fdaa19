/*
 * Base for models identified by a string id. Equality compares only the id against any
 * IAggregateRoot, and the hash code comes from that id.
 */
using System;

namespace AlarmCenter.Services.Energy.Models
{
    public abstract class AggregateRoot : IAggregateRoot
    {
        protected string id;
        public override bool Equals(Object obj)
        {
            if (obj == null)
                return false;

            if (Object.ReferenceEquals(this, obj))
                return true;

            IAggregateRoot a = obj as IAggregateRoot;
            if (a == null)
                return false;

            return (id == a.ID);
        }

        /// <summary>
        /// Throws NullReferenceException while id is null, as on an instance whose ID was never
        /// set.
        /// </summary>
        public override int GetHashCode()
        {
            return this.id.GetHashCode();
        }

        #region Implementation of IEntity

        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        #endregion
    }
}
