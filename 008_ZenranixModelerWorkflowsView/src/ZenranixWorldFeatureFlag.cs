/*
 * A hidden command-line option that takes no value; per its description, it shows demo elements in
 * the Workflow Editor.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Workflows.View
{
	[Service]
	public class ZenranixWorldFeatureFlag : IOptionDefinition
	{
		public string Name => "enable-fluxo-world";
		public string Description => "Shows demo elements in Workflow Editor.";
		public bool TakesValue => false;
		public bool IsHidden => true;
	}
}
