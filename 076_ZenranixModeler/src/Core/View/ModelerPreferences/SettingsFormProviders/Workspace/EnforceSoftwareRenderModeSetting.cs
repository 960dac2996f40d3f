/*
 * Offers two rendering choices, both noted as needing a restart: a yes/no switch for native UI and
 * an enum choice for web content. Init copies the values in, CollectControls binds them to radio
 * buttons, and UpdateSettings writes them back. On any platform other than Windows no controls are
 * added, yet UpdateSettings still writes back what Init read, so the stored values stay as they
 * were.
 */
using System;
using Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Interface;
using Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.AppSelectorPreferences;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Workspace
{
	[Utility.Service]
	public class EnforceSoftwareRenderModeSetting : IEnforceSoftwareRenderModeSetting
	{
		private bool enforceSoftwareRenderMode;
		private WebViewSoftwareRenderingMode enforceWebViewSoftwareRenderingMode;

		public void Init(ModelerSettings settings)
		{
			enforceSoftwareRenderMode = settings.EnforceSoftwareRenderMode;
			enforceWebViewSoftwareRenderingMode = settings.EnforceWebViewSoftwareRenderingMode;
		}

		/// <summary>
		/// Position among the app selector preference settings; the ones shown use 0 for theme, 1
		/// for page editor mode, 2 here and 3 for language.
		/// </summary>
		public int AppSelectorPreferencesOrderIndex => 2;

		public void CollectControls(IGroup group)
		{
			if (!System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
			{
				return;
			}

			GroupBoxSpec groupBox = group.FindOrCreateGroupBox(Localizations.I18n("Rendering settings"));
			
			groupBox.AddLabel(Localizations.I18n("Enforce software rendering mode for Native UI. Requires restart to take effect.")).WrapText(false);
			// The radio group's own label is hidden because the label just above describes it.
			groupBox.AddRadioButtonsBool(" ")
				.ShowLabel(false)
				.Get(() => enforceSoftwareRenderMode)
				.Set(v => enforceSoftwareRenderMode = v);
			groupBox.AddLabel(Localizations.I18n("Enforce software rendering mode for Web Content. Requires restart to take effect.")).WrapText(false);
			
			groupBox.AddRadioButtonsEnum<WebViewSoftwareRenderingMode>(" ")
				.ShowLabel(false)
				.Get(() => enforceWebViewSoftwareRenderingMode)
				.Set(v => enforceWebViewSoftwareRenderingMode = v);
			groupBox.AddLabel(Localizations.I18n("Yes - Enable software rendering mode.\nAuto - Enable software rendering mode automatically when running on Parallels or other virtual machine.\nNo - Enable hardware accelerated rendering mode, if available.")).WrapText(false);
		}

		public void UpdateSettings(ModelerSettings settings)
		{
			settings.EnforceWebViewSoftwareRenderingMode = enforceWebViewSoftwareRenderingMode;
			settings.EnforceSoftwareRenderMode = enforceSoftwareRenderMode;
		}
	}
}
