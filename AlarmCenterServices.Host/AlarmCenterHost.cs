/*
 * Starts the whole service process. The constructor fills the shared IoC container and runs each
 * module's start-up code. Open then builds one WCF ServiceHost per contract, and each host creates
 * its service objects through IoC and caches operation results through CachingBehavior. Dispose
 * aborts the hosts and then disposes the bootstrappers that are disposable. Registration finishes
 * before any SetUp method runs and before any host opens, so start-up code and service
 * construction can resolve what was registered.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Transactions;
using System.Xml;
using AlarmCenter.Services.Caching;
using AlarmCenter.Services.Repositories;
using AlarmCenter.Services.Repositories.Dapper;

namespace AlarmCenter.Services.Host
{
    /// <summary>
    /// Joins the service modules and serves their contracts over WCF: registers the shared
    /// services and each module's implementations in IoC, runs the modules' [SetUp] methods, then
    /// opens one endpoint per contract.
    /// </summary>
    public sealed class AlarmCenterHost : IDisposable
    {
        /// <summary>
        /// Every type in the Energy and ALTEREL assemblies; all the attribute scans below look only
        /// here, so a service class in any other assembly is neither registered nor served.
        /// </summary>
        static readonly Type[] types = new[] { typeof(Energy.Bootstrapper), typeof(ALTEREL.Bootstrapper) }
            .SelectMany(module => module.Assembly.GetTypes()).ToArray();

        /// <summary>
        /// Holds the objects whose SetUp methods ran, so that Dispose can dispose them after the
        /// hosts stop.
        /// </summary>
        readonly List<object> bootstrappers = new List<object>();
        readonly List<ServiceHost> hosts = new List<ServiceHost>();

        public AlarmCenterHost(string connectionString)
        {
            var configuration = new DbConfiguration();
            IoC.RegisterInstance<IDbConfiguration>(configuration);
            // One repository context and one logger are registered as instances, so every object
            // that resolves them shares the same object.
            IoC.RegisterInstance<IRepositoryContext>(new DapperRepositoryContext(connectionString, configuration));
            IoC.RegisterInstance<ILoggingService>(new LoggingService());

            // A class with several AlarmCenterServiceImpl attributes is registered for each
            // contract; a later registration of the same contract replaces the earlier one in
            // Unity.
            foreach (var type in types)
                foreach (var implementation in type.GetCustomAttributes<AlarmCenterServiceImplAttribute>())
                    IoC.RegisterType(implementation.Contract, type);

            // GetMethods lists public methods only, so a non-public [SetUp] method never runs.
            // Each one gets a fresh object from its declaring type's parameterless constructor, so
            // two [SetUp] methods in one class run on two different objects.
            foreach (var setUp in types.SelectMany(type => type.GetMethods()).Where(method => method.IsDefined(typeof(SetUpAttribute))))
            {
                object bootstrapper = Activator.CreateInstance(setUp.DeclaringType);
                setUp.Invoke(bootstrapper, null);
                bootstrappers.Add(bootstrapper);
            }
        }

        /// <summary>
        /// Serves each contract at its base address plus its name: the [AlarmCenterService] class
        /// where there is one, else the implementation; over net.tcp for a contract with a
        /// callback, else over HTTP. Returns the addresses.
        /// </summary>
        public List<Uri> Open(Uri httpBaseAddress, Uri tcpBaseAddress)
        {
            var addresses = new List<Uri>();
            // A contract that has an [AlarmCenterService] class is served by that class. An
            // implementation is added only for a contract not listed yet, so a contract marked
            // both ways yields one entry, the [AlarmCenterService] class.
            var services = types
                .SelectMany(type => type.GetCustomAttributes<AlarmCenterServiceAttribute>().Select(service => (service.Contract, Type: type)))
                .ToList();
            services.AddRange(types
                .SelectMany(type => type.GetCustomAttributes<AlarmCenterServiceImplAttribute>().Select(implementation => (implementation.Contract, Type: type)))
                .Where(implementation => !services.Any(service => service.Contract == implementation.Contract)));

            foreach (var (contract, type) in services)
            {
                // The contract must carry ServiceContractAttribute, otherwise GetCustomAttribute
                // returns null and this line throws.
                bool duplex = contract.GetCustomAttribute<ServiceContractAttribute>().CallbackContract != null;
                // The address is resolved as a relative Uri: a base whose path is /svc/ gives
                // /svc/IDataService, while a base ending in /svc without the slash gives
                // /IDataService.
                var address = new Uri(duplex ? tcpBaseAddress : httpBaseAddress, contract.Name);
                // Both bindings raise the message, buffer and XML reader limits to their maximum
                // so large replies are not rejected by the default quotas; the net.tcp binding is
                // created with SecurityMode.None.
                Binding binding = duplex
                    ? new NetTcpBinding(SecurityMode.None) { MaxReceivedMessageSize = int.MaxValue, MaxBufferSize = int.MaxValue, ReaderQuotas = XmlDictionaryReaderQuotas.Max }
                    : new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue, MaxBufferSize = int.MaxValue, ReaderQuotas = XmlDictionaryReaderQuotas.Max };
                // The host is built on the service type rather than an instance, so the instance
                // provider added below decides how service objects are made.
                var host = new ServiceHost(type, address);
                // The endpoint's relative address is empty, so it listens at the host's own
                // address.
                host.AddServiceEndpoint(contract, binding, "").EndpointBehaviors.Add(new CachingBehavior());
                host.Description.Behaviors.Add(new IoCInstanceProvider(type));
                // A failing Open throws out of this method; hosts opened before it stay in the
                // list, and Dispose still aborts them.
                host.Open();
                hosts.Add(host);
                addresses.Add(address);
            }
            // Mono's ServiceHost.Open leaves an ambient transaction on this thread, which database
            // connections opened on it later would enlist in.
            Transaction.Current = null;
            return addresses;
        }

        public void Dispose()
        {
            // Abort tears each host down at once instead of waiting for calls in progress, as
            // Close would.
            foreach (var host in hosts)
                host.Abort();
            // Bootstrappers are disposed last, once no host can still call into what they set up.
            foreach (var bootstrapper in bootstrappers.OfType<IDisposable>())
                bootstrapper.Dispose();
        }

        /// <summary>
        /// Creates the hosted service instances through IoC.
        /// </summary>
        sealed class IoCInstanceProvider(Type serviceType) : IInstanceProvider, IServiceBehavior
        {
            /// <summary>
            /// WCF calls this for each new instance context. The object returned is whatever IoC
            /// resolves for the type, and because ReleaseInstance does nothing, WCF never disposes
            /// it.
            /// </summary>
            public object GetInstance(InstanceContext instanceContext)
            {
                return IoC.Get(serviceType);
            }

            public object GetInstance(InstanceContext instanceContext, Message message)
            {
                return IoC.Get(serviceType);
            }

            public void ReleaseInstance(InstanceContext instanceContext, object instance)
            {
            }

            /// <summary>
            /// As a service behavior, this installs the provider on every endpoint dispatcher, so
            /// no endpoint falls back to WCF's default creation, which needs a parameterless
            /// constructor.
            /// </summary>
            public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
            {
                foreach (ChannelDispatcher channelDispatcher in serviceHostBase.ChannelDispatchers)
                    foreach (EndpointDispatcher endpoint in channelDispatcher.Endpoints)
                        endpoint.DispatchRuntime.InstanceProvider = this;
            }

            public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase,
                Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
            {
            }

            public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
            {
            }
        }
    }
}
