/*
 * Decides whether AI translation generation may go ahead. A signed-out user gets false without
 * being asked anything. Otherwise the user sees a confirmation dialog naming the language of the
 * current language code, which the settings give for the open project. That dialog's default
 * answer is Yes.
 */
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Texts.Maia
{

    [Service]
    class MaiaTranslationsValidator(ISignInManager signInManager, IDialogs dialogs, IModelerSettingsManager modelerSettingsManager, IProjectManager projectManager) : IMaiaTranslationsValidator
    {
        private ISignInManager signInManager = signInManager;
        private IDialogs dialogs = dialogs;
        private IModelerSettingsManager modelerSettingsManager = modelerSettingsManager;
        private IProjectManager projectManager = projectManager;

        public bool CanGenerateTranslations()
        {
            if (!signInManager.IsUserSignedIn)
            {
                return false;
            }

            var sourceLanguageCode = modelerSettingsManager.Settings.GetCurrentLanguageCode(projectManager.Project);

            LocalizableString question = Localizations.I18n("All untranslated texts will be automatically translated into {0}. Do you want to continue?", Language.FromCode(sourceLanguageCode).Description);
            LocalizableString details = Localizations.I18n("It is advised to review the Maia generated translation.");

            // Any answer other than No counts as consent, including the default Yes.
            return dialogs.AskQuestion(question, details, GenerateTranslations.Yes) != GenerateTranslations.No;
        }

        enum GenerateTranslations { Yes, No }
    }
}
