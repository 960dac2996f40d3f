using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// The hidden integration switches of the command line as flags. Init copies them from the
	/// options, so every flag reads false until this plugin has been initialised.
	/// </summary>
	[Service]
	public class IntegrationFeatureFlags : GuiPluginBase
	{
		public static bool EnableRest { get; private set; }

		public static bool EnableEntityStructure { get; private set; }

		public static bool EnableNonIntegerKeys { get; private set; }

		private readonly IOptionProvider optionProvider;

		public IntegrationFeatureFlags(IOptionProvider optionProvider)
		{
			this.optionProvider = optionProvider;
		}

		public override void Init()
		{
			EnableRest = optionProvider.Options.IsOptionSpecified<EnableRestOption>();
			EnableEntityStructure = optionProvider.Options.IsOptionSpecified<EnableEntityStructureOption>();
			EnableNonIntegerKeys = optionProvider.Options.IsOptionSpecified<EnableNonIntegerKeys>();
		}
	}
}
