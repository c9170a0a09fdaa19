using System;

namespace AlarmCenter.Services.Caching
{
    public enum CachingMethod
    {
        /// <summary>
        /// The result is stored per operation and arguments, and a later call with the same
        /// arguments gets the stored result.
        /// </summary>
        GetOrAdd,

        /// <summary>
        /// The call drops what the named operations stored.
        /// </summary>
        Remove
    }

    /// <summary>
    /// Caching of a service operation's results, taking effect on the hosted service.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class CachingAttribute : Attribute
    {
        public CachingAttribute(CachingMethod method, params string[] correspondingMethodNames)
        {
            Method = method;
            CorrespondingMethodNames = correspondingMethodNames;
        }

        public CachingMethod Method { get; }

        public string[] CorrespondingMethodNames { get; }
    }
}
