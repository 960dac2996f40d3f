/*
 * Switches the dashboard between the app list, the template chooser and one template's details.
 */
namespace Zenranix.Modeler.Core.View.Windows.Dashboard.ViewModels
{
    public interface IDashboardViewModel
    {
        void SwitchToMyApps();
        void SwitchToTemplateChooser();
        void SwitchToTemplateDetails(NewAppTemplate template);
    }
}
