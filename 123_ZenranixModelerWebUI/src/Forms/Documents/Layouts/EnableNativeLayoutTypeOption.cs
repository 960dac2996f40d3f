/*
 * Declares a hidden command-line switch that takes no value and turns on the Layout Type property
 * for native layouts.
 */
using System;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Layouts
{
	[Service]
	internal class EnableNativeLayoutTypeOption : IOptionDefinition
	{
		public string Name => "enable-native-layout-type";

		public string Description => "Enables the Layout Type property on native layouts.";

		public bool TakesValue => false;

		public bool IsHidden => true;
	}
}
