/*
 * Declares the external-browser-signin command-line flag, which takes no value and is not hidden,
 * for signing in through an external browser instead of the built-in dialog.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.UserManagement {
	[Service]
	internal class ExternalBrowserSignInOption : IOptionDefinition
	{
		public string Name => "external-browser-signin";
		public string Description => "Use an external web browser for signing in instead of the built-in dialog.";
		public bool TakesValue => false;
		public bool IsHidden => false;
	}
}
