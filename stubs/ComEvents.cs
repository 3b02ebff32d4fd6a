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
        private static readonly List<WeakReference> Created = new List<WeakReference>();

        /// <summary>
        /// The runtime disposes a COM object's providers when it releases the object. Mono releases
        /// every RCW as the process ends, before the last finalizers run, so the providers still
        /// alive are disposed first, at ProcessExit.
        /// </summary>
        static ComEvents()
        {
            AppDomain.CurrentDomain.ProcessExit += (sender, args) =>
            {
                lock (Created)
                {
                    foreach (WeakReference created in Created)
                    {
                        IDisposable provider = created.Target as IDisposable;
                        if (provider != null)
                        {
                            provider.Dispose();
                        }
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
                        Created.Add(new WeakReference(provider));
                    }
                }
                return (T)provider;
            }
        }
    }
}
