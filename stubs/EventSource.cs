// Stand-in for the player's objects that raise events: a COM connection point container with one
// connection point per source interface it raises, found by that interface's GUID.
namespace Stubs
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices.ComTypes;

    public class EventSource : IConnectionPointContainer
    {
        private readonly Dictionary<Guid, ConnectionPoint> points = new Dictionary<Guid, ConnectionPoint>();

        public EventSource(params Type[] sinkInterfaces)
        {
            foreach (Type sinkInterface in sinkInterfaces)
            {
                this.points.Add(sinkInterface.GUID, new ConnectionPoint());
            }
        }

        public ConnectionPoint PointOf<TSink>()
        {
            return this.points[typeof(TSink).GUID];
        }

        public void Raise<TSink>(Action<TSink> call)
        {
            this.PointOf<TSink>().Raise(call);
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            ppCP = (IConnectionPoint)this.points[riid].Wrapper();
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }
    }
}
