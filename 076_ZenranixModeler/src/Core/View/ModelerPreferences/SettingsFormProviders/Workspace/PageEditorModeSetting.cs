/*
 * Lets the user pick which of two page editor modes opens by default, keeping a copy between Init
 * and UpdateSettings.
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
	public class PageEditorModeSetting : IPageEditorModeSetting
	{
		private PageEditorMode pageEditorMode;
		/// <summary>
		/// Init reads this from EnableWebStructureMode, and it is used only to decide whether the
		/// controls appear. It is never written back.
		/// </summary>
		private bool hasWebStructureMode;

		public void Init(ModelerSettings settings)
		{
			pageEditorMode = settings.WorkspaceSettings.PageEditorMode;
			hasWebStructureMode = settings.EnableWebStructureMode;
		}

		public int AppSelectorPreferencesOrderIndex => 1;

		public void CollectControls(IGroup group)
		{
			// On macOS the choice is hidden unless web structure mode is enabled, and the loaded
			// mode is then written back unchanged.
			if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX) && !hasWebStructureMode)
			{
				return;
			}

			var pageEditorModeGroupBox = group.FindOrCreateGroupBox(("Default Page Editor"));

			pageEditorModeGroupBox.AddLabel(("The default mode your page editor will open in, you will still be able to switch between modes."));

			// Only these two modes are offered, in this order, each shown with its localized
			// caption.
			var modes = new[] {PageEditorMode.StructureMode, PageEditorMode.DesignMode};

			pageEditorModeGroupBox.AddRadioButtons(("Default Page Editor"), modes, mode => mode.GetLocalizedCaption())
				.ShowLabel(false)
				.Get(() => pageEditorMode)
				.Set(v => pageEditorMode = v);
		}

		public void UpdateSettings(ModelerSettings settings)
		{
			settings.WorkspaceSettings.PageEditorMode = pageEditorMode;
		}
	}
}
