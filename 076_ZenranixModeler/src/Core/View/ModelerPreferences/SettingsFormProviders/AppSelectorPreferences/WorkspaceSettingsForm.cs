/*
 * Builds the "Preferences" form from a set of preference parts. The parts are sorted once by their
 * order index, and each is initialised from the current modeler settings. They then add their
 * controls to the group in that order. On OK, each part writes its values back into the same
 * settings object.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;

#nullable enable

namespace Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.AppSelectorPreferences
{
	public class WorkspaceSettingsForm : DefaultFormSpec
	{
		private readonly IModelerSettingsManager modelerSettingsManager;
		private readonly IEnumerable<IAppSelectorPreferencesVisible> preferenceSettings;

		public WorkspaceSettingsForm(IModelerSettingsManager modelerSettingsManager, IEnumerable<IAppSelectorPreferencesVisible> preferenceSettings)
		{
			this.modelerSettingsManager = modelerSettingsManager;
			// The sorted copy is stored, so controls and updates always follow
			// AppSelectorPreferencesOrderIndex; for example, parts with indexes 2 and 1 lay out
			// index 1 first.
			this.preferenceSettings = preferenceSettings.OrderBy(s => s.AppSelectorPreferencesOrderIndex).ToList();

			foreach (var setting in this.preferenceSettings)
			{
				setting.Init(modelerSettingsManager.Settings);
			}
		}

		public override LocalizableString Title => "Preferences";

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			foreach (var appSelectorPreferencesVisible in preferenceSettings)
			{
				appSelectorPreferencesVisible.CollectControls(grp);
			}
		}

		public override bool OnOKPressed()
		{
			foreach (var appSelectorPreferencesVisible in preferenceSettings)
			{
				appSelectorPreferencesVisible.UpdateSettings(modelerSettingsManager.Settings);
			}

			// OK is always accepted; no part can veto closing the form.
			return true;
		}
	}
}
