// Stand-in for what the .NET runtime does on Windows when a handler is first added to an event
// interface of a COM object: it creates the provider named by the interface's
// ComEventInterfaceAttribute, with the object as its one argument, and keeps it with the object.
namespace Stubs
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public static class ComEvents
    {
        private static readonly ConditionalWeakTable<object, Dictionary<Type, object>> Providers = new ConditionalWeakTable<object, Dictionary<Type, object>>();
        private static readonly List<IDisposable> Created = new List<IDisposable>();

        /// <summary>
        /// The runtime disposes a COM object's providers when it releases the object. Here they are
        /// kept to the end of the process and disposed at ProcessExit: Mono aborts when a provider
        /// that still holds a connection point is finalized after its RCW, and it releases every
        /// RCW as the process ends, before the last finalizers run.
        /// </summary>
        static ComEvents()
        {
            AppDomain.CurrentDomain.ProcessExit += (sender, args) =>
            {
                lock (Created)
                {
                    foreach (IDisposable provider in Created)
                    {
                        provider.Dispose();
                    }
                }
            };
        }

        /// <summary>The provider of event interface T for source, the same one on every call.</summary>
        public static T Of<T>(object source)
        {
            Dictionary<Type, object> providers = Providers.GetOrCreateValue(source);
            lock (providers)
            {
                object provider;
                if (!providers.TryGetValue(typeof(T), out provider))
                {
                    ComEventInterfaceAttribute attribute = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(ComEventInterfaceAttribute));
                    provider = Activator.CreateInstance(attribute.EventProvider, source);
                    providers.Add(typeof(T), provider);
                    lock (Created)
                    {
                        Created.Add((IDisposable)provider);
                    }
                }
                return (T)provider;
            }
        }
    }
}
