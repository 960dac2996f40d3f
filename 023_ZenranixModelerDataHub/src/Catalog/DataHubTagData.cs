/*
 * Immutable holder for a single tag name, the item type of a service's Tags.
 */
using Zenranix.Modeler.Common;
using Eto.Drawing;

namespace Zenranix.Modeler.DataHub.Catalog {
	public class DataHubTagData {
		public string Name { get; }

		public DataHubTagData(string name) {
			Name = name;
		}
	}
}
