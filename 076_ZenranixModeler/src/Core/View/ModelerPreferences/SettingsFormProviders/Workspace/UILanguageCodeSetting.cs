/*
 * Keeps the UI language as a culture name between Init and UpdateSettings and edits it through a
 * combo box of supported cultures.
 */
using System.Globalization;
using Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Interface;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.AppSelectorPreferences;

namespace Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Workspace
{
	[Utility.Service]
	public class UILanguageCodeSetting : IUILanguageCodeSetting
	{
		private string uiLanguageCode;

		public void Init(ModelerSettings settings)
		{
			uiLanguageCode = settings.UILanguageCode;
		}

		public void CollectControls(IGroup group)
		{
			GroupBoxSpec languageGroupBox = group.FindOrCreateGroupBox(("Language"));

			languageGroupBox.AddLabel(
				Localizations.I18n("User interface language (requires restart of Studio Pro).")).WrapText(false);

			// Each entry is shown by its native name. The getter turns the stored code into a
			// CultureInfo, and picking an entry stores its Name, so a stored code such as fr-FR
			// round-trips to the same string. GetCultureInfo throws for a code that names no known
			// culture.
			languageGroupBox
				.AddComboBox(Localizations.I18n("UI Language"), Localizations.SupportedCultures, cultureInfo => cultureInfo.NativeName)
				.Get(() => CultureInfo.GetCultureInfo(uiLanguageCode))
				.Set(cultureInfo => uiLanguageCode = cultureInfo.Name)
				.ShowLabel(false);
		}

		public void UpdateSettings(ModelerSettings settings)
		{
			settings.UILanguageCode = uiLanguageCode;
		}

		public int AppSelectorPreferencesOrderIndex => 3;
	}
}
