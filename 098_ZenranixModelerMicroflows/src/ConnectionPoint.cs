/*
 * Represents one attachment point on the edge of a microflow object, recording its position, the
 * side it sits on and its index, and reports whether a sequence flow currently attaches there. The
 * owning object is held only through a weak reference, so once that object has been collected both
 * flow queries return false. A flow counts as attached when its origin or destination connection
 * index equals this point's Index.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows
{
    public class ConnectionPoint : IConnectionPoint
    {
        public enum ConnectionSide
        {
            Top,
            Bottom,
            Left,
            Right,
        }

        /// <summary>
        /// Because the reference is weak, this point does not keep its owning object alive.
        /// </summary>
        private readonly System.WeakReference<IMicroflowObject> microflowObjectReference;

        public ConnectionPoint(IMicroflowObject microflowObject, Location point, ConnectionSide side, int index)
        {
            this.microflowObjectReference = new System.WeakReference<IMicroflowObject>(microflowObject);
            this.Location = point;
            this.Side = side;
            this.Index = index;
        }

        public int Index { get; }

        public Location Location { get; set; }

        public ConnectionSide Side { get; set; }

        public bool HasIncomingFlow()
        {
            if (!this.microflowObjectReference.TryGetTarget(out IMicroflowObject? microflowObject))
                return false;

            // Incoming flows are matched by their destination index. Outgoing flows are matched by
            // their origin index in HasOutgoingFlow.
            if (microflowObject.GetIncomingSequenceFlows().Any(flow => flow.DestinationConnectionIndex == this.Index))
            {
                return true;
            }

            return false;
        }

        public bool HasOutgoingFlow()
        {
            if (!this.microflowObjectReference.TryGetTarget(out IMicroflowObject? microflowObject))
                return false;

            if (microflowObject.GetOutgoingSequenceFlows().Any(flow => flow.OriginConnectionIndex == this.Index))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// For example, Left gives Right and Top gives Bottom. A value outside the four named
        /// sides, such as a cast integer, throws InvalidOperationException.
        /// </summary>
        public static ConnectionSide OppositeSide(ConnectionSide side)
        {
            switch (side)
            {
                case ConnectionSide.Top:
                    return ConnectionSide.Bottom;
                case ConnectionSide.Bottom:
                    return ConnectionSide.Top;
                case ConnectionSide.Left:
                    return ConnectionSide.Right;
                case ConnectionSide.Right:
                    return ConnectionSide.Left;
                default:
                    throw new InvalidOperationException();
            }
        }
    }
}
