/*
 * Tab view model titled "My Apps" for the given dashboard content. It keeps a typed reference to
 * the content so both switch requests can be forwarded without casting Content.
 */
using Zenranix.Modeler.Core.View.MainWindow;

namespace Zenranix.Modeler.Core.View.CrossPlatform.Dashboard
{
    internal class DashboardTabViewModel : TabViewModel
    {
        public override string Title { get; set; } = "My Apps";

        private readonly DashboardTabContent dashboardTabContent;

        public DashboardTabViewModel(DashboardTabContent dashboardTabContent)
        {
            this.dashboardTabContent = dashboardTabContent;
            Content = dashboardTabContent;
        }

        public void SwitchToMyApps()
        {
            this.dashboardTabContent.SwitchToMyApps();
        }

        public void SwitchToTemplateChooser()
        {
            this.dashboardTabContent.SwitchToTemplateChooser();
        }
    }
}
