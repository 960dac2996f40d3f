/*
 * Lets the user pick a language to add from the predefined languages that the settings do not
 * already contain, and shows the chosen language's code read-only. The combo box and the code text
 * box both read SelectedLanguage, and OnOKPressed checks it before the form is accepted.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Languages
{
    public class AddLanguageForm: DefaultFormSpec
    {
        private readonly ILanguageSettings settings;
        private readonly IDialogs dialogs;
        
        private Language[] availableLanguages;
        
        internal Language SelectedLanguage { get; private set; }

        public override string Title => "Add Language";
        
        public override int Width => 500;
        
        public AddLanguageForm(ILanguageSettings settings, IDialogs dialogs)
        {
            this.settings = settings;
            this.dialogs = dialogs;
        }
        
        /// <summary>
        /// The combo box binds both ways to SelectedLanguage. The code text box only reads it, so
        /// it shows null until something is chosen.
        /// </summary>
        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddComboBox("Language", GetOrCreateAvailableLanguages(), language => language.Description)
               .Get(() => SelectedLanguage)
               .Set(language => SelectedLanguage = language);

            grp.AddTextBox("ISO 639 code", null, true)
               .Get(() => SelectedLanguage?.Code)
               .Editable(false);
            
            // The filtered list is built on the first call and cached in availableLanguages
            // through ??=, so later calls reuse it. Languages added to the settings after that are
            // not removed from the list.
            IEnumerable<Language> GetOrCreateAvailableLanguages() =>
                availableLanguages ??= Language.PredefinedLanguages
                                                .Where(language => settings.FindLanguageByCode(language.Code) == null)
                                                .ToArray();
        }

        public override bool OnOKPressed()
        {
            // With nothing selected, the error is shown and false is returned, which rejects the
            // OK press.
            if (SelectedLanguage == null)
            {
                dialogs.Error("Select a language first.");
                
                return false;
            }
            
            return true;
        }
    }
}
