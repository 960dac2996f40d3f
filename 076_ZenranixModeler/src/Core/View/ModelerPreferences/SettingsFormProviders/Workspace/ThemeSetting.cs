/*
 * Lets the user choose an application theme or the automatic system theme. Init copies the value
 * in and UpdateSettings writes it back.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.AppSelectorPreferences;
using Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Interface;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Workspace
{
	[Utility.Service]
	public class ThemeSetting : IThemeSetting
	{
		/// <summary>
		/// Nullable: null stands for following the system theme and is shown with the Auto caption.
		/// </summary>
		private Theme? themeName;

		public void Init(ModelerSettings settings)
		{
			themeName = settings.ThemeName;
		}

		public int AppSelectorPreferencesOrderIndex => 0;

		public void CollectControls(IGroup group)
		{
			group.AddLabel(("The visual theme of your Studio Pro UI. After changing this setting, restart Studio Pro to see your changes."));

			// The list starts with null so that Auto is the first option, followed by every Theme
			// value.
			var applicationThemes = new List<Theme?> { null };
			EnumUtil.GetValues<Theme>().ForEach(theme => applicationThemes.Add(theme));

			var radioButtonsSpec = group.AddRadioButtons("Studio Pro Theme", applicationThemes,
					theme => theme is Theme value ? value.GetLocalizedCaption() : Localizations.I18nWithContext("Auto (System theme)", "UI color theme"))
				.Get(() => themeName)
				.ShowLabel(false);

			// A setter is attached only on Windows. Elsewhere a selection never reaches themeName,
			// so UpdateSettings writes back the theme Init read.
			if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
			{
				radioButtonsSpec.Set(v => themeName = v);
			}
		}

		public void UpdateSettings(ModelerSettings settings)
		{
			settings.ThemeName = themeName;
		}
	}
}
