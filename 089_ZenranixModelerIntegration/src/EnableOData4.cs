/*
 * Defines a hidden command-line flag named enable-odata-4 that takes no value.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Integration {
	[Service]
	public class EnableOData4 : IOptionDefinition {
		public string Name => "enable-odata-4";
		public string Description => "Enables OData version 4.";
		/// <summary>
		/// No argument follows this switch.
		/// </summary>
		public bool TakesValue => false;
		public bool IsHidden => true;
	}
}
