/*
 * Which end of a flow is meant: none, origin or destination.
 */
namespace Zenranix.Modeler.Microflows
{
	public enum FlowEndPoint
	{
		None,
		Origin,
		Destination
	}
}
