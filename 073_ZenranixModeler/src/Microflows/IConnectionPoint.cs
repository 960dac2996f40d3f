/*
 * Connection point with settable location and side, a read-only index, and checks for incoming and
 * outgoing flows.
 */
using System.Drawing;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.Microflows
{
	public interface IConnectionPoint
	{
		Point Point { get; set; }
		ConnectionPoint.ConnectionSide Side { get; set; }
		int Index { get; }

		bool HasIncomingFlow();
		bool HasOutgoingFlow();
	}
}
