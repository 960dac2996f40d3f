/*
 * Holds two filter switches and can copy both from another instance to seed a fresh object.
 */
namespace Zenranix.Modeler.Core.Find
{
    public class GoToDialogFilterPreferences
    {
        public bool IncludeMarketplaceModules { get; set; }

        public bool IncludeExcludedDocuments { get; set; }

        public void Init(GoToDialogFilterPreferences initialGoToDialogFilterPreferences)
        {
            // A null source leaves both flags as they are.
            if (initialGoToDialogFilterPreferences != null)
            {
                IncludeMarketplaceModules = initialGoToDialogFilterPreferences.IncludeMarketplaceModules;
                IncludeExcludedDocuments = initialGoToDialogFilterPreferences.IncludeExcludedDocuments;
            }
        }
    }
}
