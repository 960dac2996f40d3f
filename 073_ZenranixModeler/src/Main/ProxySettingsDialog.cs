/*
 * Standalone dialog that shows only the proxy server fields, reusing ProxySettingsFormPart. On OK
 * the part writes its values into the settings, and the manager then saves them.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Main
{
	internal class ProxySettingsDialog : DefaultFormSpec
	{
		private readonly IModelerSettingsManager settingsManager;
		private readonly ProxySettingsFormPart proxySettingFormPart;

		public override string Title
		{
			get
			{
				return "Proxy settings";
			}
		}

		public override string HelpPageName
		{
			get
			{
				return "preferences-dialog";
			}
		}

		public ProxySettingsDialog([NotNull] IModelerSettingsManager settingsManager)
		{
			// A null manager is rejected here, before the form part reads its Settings.
			if (settingsManager == null)
			{
				throw new ArgumentNullException("settingsManager");
			}
			this.settingsManager = settingsManager;
			this.proxySettingFormPart = new ProxySettingsFormPart(settingsManager.Settings);
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			this.proxySettingFormPart.CollectControls(grp);
		}

		public override bool OnOKPressed()
		{
			// The part must write into the settings before SaveSettings, or the edits would not be
			// persisted.
			this.proxySettingFormPart.OnOKPressed();
			this.settingsManager.SaveSettings();
			return true;
		}
	}
}
