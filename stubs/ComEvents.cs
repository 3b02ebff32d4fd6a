// Stand-in for what the .NET runtime does on Windows when a handler is first added to an event
// interface of a COM object: it creates the provider named by the interface's
// ComEventInterfaceAttribute, with the object as its one argument, and keeps it with the object.
namespace Stubs
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    public static class ComEvents
    {
        private static readonly Dictionary<Tuple<object, Type>, IDisposable> Providers = new Dictionary<Tuple<object, Type>, IDisposable>();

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
                lock (Providers)
                {
                    foreach (IDisposable provider in Providers.Values)
                    {
                        provider.Dispose();
                    }
                }
            };
        }

        /// <summary>The provider of event interface T for source, the same one on every call.</summary>
        public static T Of<T>(object source)
        {
            Tuple<object, Type> key = Tuple.Create(source, typeof(T));
            lock (Providers)
            {
                IDisposable provider;
                if (!Providers.TryGetValue(key, out provider))
                {
                    ComEventInterfaceAttribute attribute = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(ComEventInterfaceAttribute));
                    provider = (IDisposable)Activator.CreateInstance(attribute.EventProvider, source);
                    Providers.Add(key, provider);
                }
                return (T)provider;
            }
        }
    }
}
