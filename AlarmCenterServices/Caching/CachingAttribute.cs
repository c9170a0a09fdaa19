/*
 * Caches WCF operation results in memory by wrapping the operation invoker. CachingAttribute on a
 * contract operation picks the mode. CachingBehavior, which the host adds to every endpoint, swaps
 * in a CachingInvoker for each marked operation. The invoker reads or clears one static
 * dictionary. Entries are keyed by operation name alone, so all endpoints in the process share
 * them, and nothing expires: only a Remove call clears them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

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
    /// Caching of a service operation's results, declared on the operation of its contract.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class CachingAttribute : Attribute
    {
        /// <summary>
        /// CorrespondingMethodNames matters only for Remove and must match operation names as the
        /// contract describes them, since those names are the cache keys.
        /// </summary>
        public CachingAttribute(CachingMethod method, params string[] correspondingMethodNames)
        {
            Method = method;
            CorrespondingMethodNames = correspondingMethodNames;
        }

        public CachingMethod Method { get; }

        public string[] CorrespondingMethodNames { get; }
    }

    /// <summary>
    /// Makes the CachingAttribute of the contract's operations take effect on a hosted endpoint,
    /// around the invocation of each such operation.
    /// </summary>
    public class CachingBehavior : IEndpointBehavior
    {
        /// <summary>
        /// Stored results: operation name, then its arguments.
        /// </summary>
        static readonly Dictionary<string, Dictionary<string, object>> cache = new Dictionary<string, Dictionary<string, object>>();

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            foreach (var operation in endpoint.Contract.Operations)
            {
                // The attribute is read from the contract interface's method, not from the
                // implementation class.
                var caching = operation.SyncMethod.GetCustomAttribute<CachingAttribute>();
                if (caching != null)
                {
                    var dispatch = endpointDispatcher.DispatchRuntime.Operations[operation.Name];
                    // The original invoker is wrapped rather than replaced, so a cache miss still
                    // runs the operation normally.
                    dispatch.Invoker = new CachingInvoker(caching, operation.Name, dispatch.Invoker);
                }
            }
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        sealed class CachingInvoker(CachingAttribute caching, string operation, IOperationInvoker invoker) : IOperationInvoker
        {
            public bool IsSynchronous => invoker.IsSynchronous;

            public object[] AllocateInputs()
            {
                return invoker.AllocateInputs();
            }

            public object Invoke(object instance, object[] inputs, out object[] outputs)
            {
                // Key of the arguments is each input's ToString joined by |. For example, inputs 3
                // and "a" give "3|a", and no inputs give the empty string. An object whose type
                // keeps Object.ToString gives its type name, whatever its contents.
                string arguments = string.Join("|", inputs);
                if (caching.Method == CachingMethod.GetOrAdd)
                {
                    // Lookup and store take the lock separately, so two concurrent misses for the
                    // same key both run the operation and the later result is kept.
                    lock (cache)
                        if (cache.TryGetValue(operation, out var stored) && stored.TryGetValue(arguments, out object result))
                        {
                            // A hit returns no out or ref values, only the stored return value.
                            outputs = new object[0];
                            return result;
                        }
                }

                // If the operation throws, nothing is stored or removed.
                object returned = invoker.Invoke(instance, inputs, out outputs);
                lock (cache)
                {
                    if (caching.Method == CachingMethod.GetOrAdd)
                    {
                        if (!cache.ContainsKey(operation))
                            cache[operation] = new Dictionary<string, object>();
                        // A null result is stored too and is served on later hits.
                        cache[operation][arguments] = returned;
                    }
                    else
                    {
                        // Remove runs after the operation succeeds and drops the named operations'
                        // entries for all their arguments.
                        foreach (string name in caching.CorrespondingMethodNames)
                            cache.Remove(name);
                    }
                }
                return returned;
            }

            /// <summary>
            /// The asynchronous path passes straight through, so it neither reads nor changes the
            /// cache.
            /// </summary>
            public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state)
            {
                return invoker.InvokeBegin(instance, inputs, callback, state);
            }

            public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result)
            {
                return invoker.InvokeEnd(instance, out outputs, result);
            }
        }
    }
}
