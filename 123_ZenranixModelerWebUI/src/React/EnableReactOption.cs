/*
 * Declares the hidden command-line flag enable-react, which takes no value. ReactExport only
 * exports list views when this flag was specified.
 */
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.React
{
	[Service]
	internal class EnableReactOption : IOptionDefinition
	{
		public string Description
		{
			get { return "Enables exporting of experimental React components. For internal use only."; }
		}

		public string Name
		{
			get { return "enable-react"; }
		}

		public bool TakesValue
		{
			get { return false; }
		}

		public bool IsHidden
		{
			get { return true; }
		}
	}
}
