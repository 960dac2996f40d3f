/*
 * Describes one attachment point on a microflow object's shape: its position, which side of the
 * shape it sits on, and its index. It answers whether a sequence flow starts or ends at that index
 * by asking the owning object for its flows. A static helper maps each side to the side facing it.
 */
using System;
using System.Drawing;
using System.Linq;

namespace Zenranix.Modeler.Microflows
{
    public class ConnectionPoint : IConnectionPoint
    {
        public enum ConnectionSide
        {
            Top,
            Bottom,
            Left,
            Right
        }

        /// <summary>
        /// Held weakly, so a connection point does not keep its object alive. Once the object is
        /// collected, both flow checks return false.
        /// </summary>
        private readonly WeakReference<IMicroflowObject> microflowObjectReference;

        public ConnectionPoint(IMicroflowObject microflowObject, Point point, ConnectionSide side, int index)
        {
            this.microflowObjectReference = new WeakReference<IMicroflowObject>(microflowObject);
            Point = point;
            Side = side;
            Index = index;
        }

        public int Index { get; }

        public Point Point { get; set; }

        public ConnectionSide Side { get; set; }

        public bool HasIncomingFlow()
        {
            if (!this.microflowObjectReference.TryGetTarget(out var incomingFlow))
            {
                return false;
            }
            // A point is matched to flows by its Index alone. An incoming flow whose
            // DestinationConnectionIndex is 2 marks the point with Index 2 as used.
            if (incomingFlow.GetIncomingSequenceFlows().Any<SequenceFlow>((flow => flow.DestinationConnectionIndex == this.Index)))
            {
                return true;
            }
            return false;
        }

        public bool HasOutgoingFlow()
        {
            if (!this.microflowObjectReference.TryGetTarget(out var incomingFlow))
            {
                return false;
            }
            // This mirrors HasIncomingFlow but compares against OriginConnectionIndex on the
            // outgoing flows.
            if (incomingFlow.GetOutgoingSequenceFlows().Any<SequenceFlow>((flow => flow.OriginConnectionIndex == Index)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the side facing the given one, so Top and Bottom swap, and so do Left and Right.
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
                    // Reached only for a value outside the four named sides, such as an integer
                    // cast to the enum.
                    throw new InvalidOperationException();
            }
        }
    }
}
