/*
 * Declares a hidden command-line switch, enable-queue, that takes no value and is described as
 * showing queue elements.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Queues
{
	[Service]
	public class QueueFeatureFlag : IOptionDefinition
	{
		public string Name { get { return "enable-queue"; } }
		public string Description { get { return "Show queue elements."; } }
		public bool TakesValue { get { return false; } }
		public bool IsHidden { get { return true; } }
	}
}
