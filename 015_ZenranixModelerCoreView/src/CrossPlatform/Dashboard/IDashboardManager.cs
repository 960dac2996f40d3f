/*
 * Contract for the dashboard tab: its control, its setup and which view it shows.
 */
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.Core.View;

namespace Zenranix.Modeler.Core.View.CrossPlatform.Dashboard
{
    public interface IDashboardManager
    {
        DashboardTabContent DashboardControl { get; }
        void Init();
        void ShowMyApps();
        void ShowTemplateChooser();
    }
}
