// Stand-in for one of the player's COM connection points, since the player can't run here. It is a
// hand-made COM object (memory whose first word points to a vtable of IConnectionPoint's methods),
// so the runtime wraps it in a real RCW and the providers' Marshal.ReleaseComObject works on it.
namespace Stubs
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;

    public sealed class ConnectionPoint
    {
        private delegate int QueryInterfaceMethod(IntPtr self, ref Guid iid, out IntPtr result);
        private delegate int CountMethod(IntPtr self);
        private delegate int AdviseMethod(IntPtr self, IntPtr sink, out int cookie);
        private delegate int UnadviseMethod(IntPtr self, int cookie);

        private const int E_NOTIMPL = unchecked((int)0x80004001);
        private const int E_NOINTERFACE = unchecked((int)0x80004002);
        private const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);
        private static readonly Guid IID_IUnknown = new Guid("00000000-0000-0000-C000-000000000046");
        private static readonly Guid IID_IConnectionPoint = new Guid("B196B286-BAB4-101A-B69C-00AA00341D07");

        /// <summary>
        /// In vtable order. Static, so they outlive every instance: a provider's finalizer may call
        /// Unadvise late in the process.
        /// </summary>
        private static readonly Delegate[] Methods =
        {
            new QueryInterfaceMethod(QueryInterface), new CountMethod(AddRef), new CountMethod(Release),
            new AdviseMethod(NotImplemented), new AdviseMethod(NotImplemented),
            new AdviseMethod(Advise), new UnadviseMethod(Unadvise), new AdviseMethod(NotImplemented)
        };
        private static readonly IntPtr Vtable = MakeVtable();
        private static readonly Dictionary<IntPtr, ConnectionPoint> Instances = new Dictionary<IntPtr, ConnectionPoint>();

        private readonly IntPtr pointer;
        private readonly SortedDictionary<int, object> sinks = new SortedDictionary<int, object>();
        private int lastCookie;

        public ConnectionPoint()
        {
            this.pointer = Marshal.AllocHGlobal(IntPtr.Size);
            Marshal.WriteIntPtr(this.pointer, Vtable);
            lock (Instances)
            {
                Instances.Add(this.pointer, this);
            }
        }

        /// <summary>References the runtime holds on the COM object: 0 once every RCW released it.</summary>
        public int References { get; private set; }

        /// <summary>How many times a caller looked this connection point up.</summary>
        public int Lookups { get; private set; }

        public int Sinks
        {
            get { return this.sinks.Count; }
        }

        /// <summary>A new RCW over the COM object, as FindConnectionPoint hands it out.</summary>
        public object Wrapper()
        {
            this.Lookups++;
            return Marshal.GetObjectForIUnknown(this.pointer);
        }

        /// <summary>Calls the sink interface's method on every advised sink, in cookie order.</summary>
        public void Raise<TSink>(Action<TSink> call)
        {
            foreach (object sink in this.sinks.Values.ToList())
            {
                call((TSink)sink);
            }
        }

        private static IntPtr MakeVtable()
        {
            IntPtr vtable = Marshal.AllocHGlobal(IntPtr.Size * Methods.Length);
            for (int index = 0; index < Methods.Length; index++)
            {
                Marshal.WriteIntPtr(vtable, index * IntPtr.Size, Marshal.GetFunctionPointerForDelegate(Methods[index]));
            }
            return vtable;
        }

        private static ConnectionPoint Of(IntPtr self)
        {
            lock (Instances)
            {
                return Instances[self];
            }
        }

        private static int QueryInterface(IntPtr self, ref Guid iid, out IntPtr result)
        {
            if (iid == IID_IUnknown || iid == IID_IConnectionPoint)
            {
                AddRef(self);
                result = self;
                return 0;
            }
            result = IntPtr.Zero;
            return E_NOINTERFACE;
        }

        private static int AddRef(IntPtr self)
        {
            return ++Of(self).References;
        }

        private static int Release(IntPtr self)
        {
            return --Of(self).References;
        }

        private static int NotImplemented(IntPtr self, IntPtr argument, out int result)
        {
            result = 0;
            return E_NOTIMPL;
        }

        /// <summary>The sink arrives as the runtime's COM wrapper of the managed sink helper.</summary>
        private static int Advise(IntPtr self, IntPtr sink, out int cookie)
        {
            ConnectionPoint point = Of(self);
            cookie = ++point.lastCookie;
            point.sinks.Add(cookie, Marshal.GetObjectForIUnknown(sink));
            return 0;
        }

        private static int Unadvise(IntPtr self, int cookie)
        {
            return Of(self).sinks.Remove(cookie) ? 0 : CONNECT_E_NOCONNECTION;
        }
    }
}
