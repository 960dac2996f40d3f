/*
 * Resolves the DTAP environment from three sources in priority order: the environment command-line
 * option, then a developer-settings override, then the Environment configuration setting.
 */
using Zenranix.Common;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Core.Gui
{
	[Service]
	internal class EnvironmentProvider : IEnvironmentProvider
	{
		private readonly IConfigurationManager configurationManager;
		private readonly IDevSettingsProvider devSettingsProvider;
		private readonly IOptionProvider optionProvider;

		public EnvironmentProvider(IConfigurationManager configurationManager, IDevSettingsProvider devSettingsProvider, IOptionProvider optionProvider)
		{
			this.configurationManager = configurationManager;
			this.devSettingsProvider = devSettingsProvider;
			this.optionProvider = optionProvider;
		}

		public DtapEnvironment DtapEnvironment
		{
			get
			{
				var options = optionProvider.Options;
				// Nothing is cached, so every read of this property repeats the lookup and the
				// parse.
				if (options.IsOptionSpecified<EnvironmentOption>())
					return EnumUtil.Parse<DtapEnvironment>(options.GetOptionValue<EnvironmentOption>());

				Option<DtapEnvironment> devSetting = devSettingsProvider.OverriddenDtapEnvironment;
				if (devSetting.HasValue)
					return devSetting.Value;

				// Reached only when neither the command-line option nor the developer override is
				// present.
				return EnumUtil.Parse<DtapEnvironment>(configurationManager.GetSetting("Environment"));
			}
		}
	}
}
