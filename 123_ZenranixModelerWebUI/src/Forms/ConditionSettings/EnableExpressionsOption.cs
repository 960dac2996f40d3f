/*
 * Defines a hidden, service-marked command-line flag, enable-expressions, that takes no value and
 * selects the expression editor for conditional formatting.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.WebUI.Forms.ConditionSettings
{
	[Service]
	class EnableExpressionsOption : IOptionDefinition {
		#region IOptionDefinition Members

		public string Name {
			get { return "enable-expressions"; }
		}

		public string Description {
			get { return "Use expression editor for conditional formatting"; }
		}

		public bool TakesValue {
			get { return false; }
		}

		public bool IsHidden {
			get { return true; }
		}

		#endregion
	}
}
