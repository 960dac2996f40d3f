/*
 * Reads once, in Init, whether the enable-broker command-line option was given and exposes that as
 * a static flag; the flag is false until Init runs.
 */
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.DataBroker
{
	[Service]
	public class BrokerFeatureFlags : GuiPluginBase
	{
		public static bool EnableBroker { get; private set; }

		private readonly IOptionProvider optionProvider;

		public BrokerFeatureFlags(IOptionProvider optionProvider)
		{
			this.optionProvider = optionProvider;
		}

		public override void Init()
		{
			EnableBroker = optionProvider.Options.IsOptionSpecified<EnableBroker>();
		}
	}
}
