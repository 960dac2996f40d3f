/*
 * Dialog spec for choosing a source and a destination language from the configured languages. The
 * constructor preselects the default language as source and the active language as destination,
 * and two combo boxes read and write those properties. Confirming with two identical languages is
 * refused with an error.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Texts
{
	public class BatchTranslateForm : DefaultFormSpec
	{
		readonly ReadOnlyCollection<Language> languages;

		public override LocalizableString Title => "Batch Translate";
		public override int Width => 600;

		public Language SourceLanguage { get; private set; }
		public Language DestinationLanguage { get; private set; }

		public BatchTranslateForm(ILanguageSettings languageSettings)
		{
			languages = new(languageSettings.Languages);
			// If no configured language has the default code, this stays null and the combo box
			// validation reports a blocking error until one is chosen.
			SourceLanguage = languages.FirstOrDefault(language => language.Code == languageSettings.DefaultLanguageCode);
			DestinationLanguage = languages.FirstOrDefault(language => language.Code == languageSettings.ActiveLanguage.Code);
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			grp.AddComboBox("Source language", languages, language => language.Description)
				.Get(() => SourceLanguage)
				.Set(language => SourceLanguage = language)
				.Validate(() => (SourceLanguage != null) ? null : Validation.BlockingError("No source language selected"));

			grp.AddComboBox("Destination language", languages, language => language.Description)
				.Get(() => DestinationLanguage)
				.Set(language => DestinationLanguage = language)
				.Validate(() => (DestinationLanguage != null) ? null : Validation.BlockingError("No destination language selected"));
		}

		public override bool OnOKPressed()
		{
			// Only differing selections go on to the base OK handling; equal ones show the error
			// below and return false.
			if (SourceLanguage != DestinationLanguage)
				return base.OnOKPressed();

			DialogsServiceLocator.ObsoleteInstance.Error("Source and destination language must be different. Use 'Batch Replace' in the 'Language' menu if you want to replace texts within one language.");

			return false;
		}
	}
}
