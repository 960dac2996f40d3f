/*
 * Holds one end of a drawn connection: its point, endpoint type and cardinality text, all set only
 * by the constructor.
 */
namespace Zenranix.Modeler.Integration.View
{
	using System.Drawing;

	public class ConnectionEndpoint
	{
		public ConnectionEndpoint(Point location, ConnectionEndpointType endpointType, string cardinality)
		{
			this.Location = location;
			this.EndpointType = endpointType;
			this.Cardinality = cardinality;
		}

		public Point Location { get; private set; }

		public ConnectionEndpointType EndpointType { get; private set; }

		public string Cardinality { get; private set; }
	}
}
