/*
 * Holds the two string keys for the connector kit APIs.
 */
namespace Zenranix.Modeler.ConnectorKit
{
	public static class ConnectorKitApiIds
	{
		public const string ConnectorKitApi = "zenranix.ConnectorKitApi";

		public const string MenuApi = "zenranix.ConnectorKitMenuApi";
	}
}
