/*
 * Builds the Work environment tab from separate setting objects passed in through the constructor.
 * GetSettings hands them to the inherited SettingsFormPartBase logic. CollectControls adds a new
 * tab page and lets the inherited CollectTabControls fill it.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Interface;
using Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Setting;
using Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Workspace;
using Zenranix.Modeler.Core.View.MainWindow.NavigationHistory;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders
{
	[Utility.Service]
	public class WorkspaceSettingsFormProvider : SettingsFormPartBase, IModelerSettingsFormTabPageProvider
	{
		private readonly IThemeSetting themeSetting;
		private readonly IPageEditorModeSetting pageEditorModeSetting;
		private readonly IUILanguageCodeSetting uiLanguageCodeSetting;
		private readonly ITabLimitSetting tabLimitSetting;
		private readonly IHistoryNavigationSetting historyNavigationSetting;

		public WorkspaceSettingsFormProvider(
			IThemeSetting themeSetting, 
			IPageEditorModeSetting pageEditorModeSetting,
			IEnforceSoftwareRenderModeSetting enforceSoftwareRenderMode,
			IUILanguageCodeSetting uiLanguageCodeSetting, 
			ITabLimitSetting tabLimitSetting, 
			IHistoryNavigationSetting historyNavigationSetting)
		{
			this.themeSetting = themeSetting;
			this.pageEditorModeSetting = pageEditorModeSetting;
			this.uiLanguageCodeSetting = uiLanguageCodeSetting;
			this.tabLimitSetting = tabLimitSetting;
			this.historyNavigationSetting = historyNavigationSetting;
		}
		
		/// <summary>
		/// Fixed weight; the General and Model providers use 10 and 30.
		/// </summary>
		public float Weight => 50;

		/// <summary>
		/// Yields five settings in a fixed order: theme, page editor mode, UI language, tab limit,
		/// then history navigation.
		/// </summary>
		protected override IEnumerable<IPreferencesSetting> GetSettings()
		{
			yield return themeSetting;
			yield return pageEditorModeSetting;
			yield return uiLanguageCodeSetting;
			yield return tabLimitSetting;
			yield return historyNavigationSetting;
		}

		public void CollectControls(TabControlSpec tabGroup)
		{
			TabPageSpec workEnvTab = tabGroup.AddTabPage(("Work environment"));

			CollectTabControls(workEnvTab);
		}
	}
}
