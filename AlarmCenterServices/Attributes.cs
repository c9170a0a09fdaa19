using System;

namespace AlarmCenter.Services
{
    /// <summary>
    /// Marks the start-up method of a module's Bootstrapper; the host calls it once.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class SetUpAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks the class that the host serves for a service contract.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AlarmCenterServiceAttribute : Attribute
    {
        public AlarmCenterServiceAttribute(Type contract)
        {
            Contract = contract;
        }

        public Type Contract { get; }
    }

    /// <summary>
    /// Marks the implementation of a service contract; the host registers it for that contract.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AlarmCenterServiceImplAttribute : Attribute
    {
        public AlarmCenterServiceImplAttribute(Type contract)
        {
            Contract = contract;
        }

        public Type Contract { get; }
    }
}
