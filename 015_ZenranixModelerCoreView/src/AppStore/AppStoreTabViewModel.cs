/*
 * Marketplace tab view model with a fixed default title and the marketplace icon; it shows the
 * given tab content.
 */
using System.Drawing;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Core.View.AppStore
{
    internal class AppStoreTabViewModel : TabViewModel
    {
        public override string Title { get; set; } = "Marketplace";

        public AppStoreTabViewModel(AppStoreTabContent tabContent)
        {
            Content = tabContent;

            Icon = EtoIcons.MarketplaceIcon;
        }
    }
}
