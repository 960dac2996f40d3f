/*
 * Builds a new proxy settings dialog on each call, passing every dialog the same injected settings
 * manager.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Main
{
	[Service]
	internal class ProxySettingsDialogFactory : IProxySettingsDialogFactory
	{
		private readonly IModelerSettingsManager settingsManager;
		public ProxySettingsDialogFactory(IModelerSettingsManager settingsManager)
		{
			this.settingsManager = settingsManager;
		}

		public IFormSpec CreateDialog()
		{
			return new ProxySettingsDialog(settingsManager);
		}
	}
}
