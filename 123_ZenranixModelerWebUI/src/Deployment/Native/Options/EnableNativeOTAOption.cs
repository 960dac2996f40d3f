/*
 * Hidden command-line flag named enable-native-ota, marked with the Service attribute; it takes no
 * value, so only its presence matters.
 */
namespace Zenranix.Modeler.WebUI.Deployment.Native.Options
{
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Utility.CommandLine;

	[Service]
	public class EnableNativeOTAOption : IOptionDefinition
	{
		public string Name => "enable-native-ota";

		public string Description => "Enable new native ota functionality";

		public bool TakesValue => false;

		public bool IsHidden => true;
	}
}
