/*
 * Declares a hidden command-line switch that takes no value and turns on publishing
 * generalizations as OData base types.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Integration
{

	[Service]
	public class EnableODataBaseTypePublish : IOptionDefinition
	{
		public string Name => "enable-odata-base-type-publish";

		public string Description => "Publish generalizations as OData base types instead of flattening";

		public bool TakesValue => false;
		public bool IsHidden => true;
	}

}
