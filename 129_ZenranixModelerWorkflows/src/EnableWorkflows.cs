/*
 * Describes a service-registered command-line option that is a plain switch and is marked hidden.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Workflows
{
	[Service]
	public class EnableWorkflows : IOptionDefinition
	{
		public string Name
		{
			get
			{
				return "enable-fluxo";
			}
		}
		public string Description
		{
			get
			{
				return "Enable things related to workflows";
			}
		}
		public bool TakesValue
		{
			get
			{
				// False makes the option a bare flag with no following argument.
				return false;
			}
		}
		public bool IsHidden
		{
			get
			{
				return true;
			}
		}
	}
}
