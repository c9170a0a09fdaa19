/*
 * Keeps the set of (type, property name) pairs that repositories must not treat as columns. Ignore
 * adds a pair and IsIgnored looks one up. Both lock the same set, so registration may run while
 * repositories on other threads are asking.
 */
using System;
using System.Collections.Generic;

namespace AlarmCenter.Services.Repositories
{
    /// <summary>
    /// How aggregate roots meet their tables: properties given to Ignore are no columns.
    /// </summary>
    public interface IDbConfiguration
    {
        void Ignore<T>(string property);

        bool IsIgnored(Type type, string property);
    }

    public class DbConfiguration : IDbConfiguration
    {
        /// <summary>
        /// Tuples compare by value, and the type must match exactly. Ignore&lt;Base&gt; therefore
        /// does not hide the property on a derived root, since the repository asks with its own
        /// type. Property names compare case-sensitively.
        /// </summary>
        readonly HashSet<Tuple<Type, string>> ignored = new HashSet<Tuple<Type, string>>();

        public void Ignore<T>(string property)
        {
            lock (ignored)
                ignored.Add(Tuple.Create(typeof(T), property));
        }

        public bool IsIgnored(Type type, string property)
        {
            lock (ignored)
                return ignored.Contains(Tuple.Create(type, property));
        }
    }
}
