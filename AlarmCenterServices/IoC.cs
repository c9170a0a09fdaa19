using System;
using Unity;

namespace AlarmCenter.Services
{
    /// <summary>
    /// The one IoC container of the service host; modules register their types here and the host
    /// resolves the hosted services from it.
    /// </summary>
    public static class IoC
    {
        static readonly IUnityContainer container = new UnityContainer();

        public static T Get<T>()
        {
            return container.Resolve<T>();
        }

        public static object Get(Type type)
        {
            return container.Resolve(type);
        }

        public static void RegisterType<TFrom, TTo>() where TTo : TFrom
        {
            container.RegisterType<TFrom, TTo>();
        }

        public static void RegisterType(Type from, Type to)
        {
            container.RegisterType(from, to);
        }

        /// <summary>
        /// Registers one shared instance, handed to every caller that resolves T.
        /// </summary>
        public static void RegisterInstance<T>(T instance)
        {
            container.RegisterInstance(instance);
        }
    }
}
