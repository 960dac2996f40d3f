/*
 * Shows paged app search results for one search string in list style. When a successful load
 * yields no items, the results box is replaced with a "Nothing found" message.
 */
using System.Windows.Controls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.AppStore.Windows;
using Zenranix.Modeler.AppStoreConnector.DataSources;

namespace Zenranix.Modeler.WindowsShell
{
    /// <summary>
    /// Interaction logic for SearchResults.xaml
    /// </summary>
    public partial class SearchResults : UserControl
    {
        private const int PAGE_SIZE = 10;
        private AppStoreGuiManager guiManager;
        private readonly string searchString;
        private readonly AppOverviewDataSource dsApps;

        public SearchResults(AppStoreGuiManager guiManager, string searchString)
        {
            InitializeComponent();
            this.guiManager = guiManager;
            this.searchString = searchString;

            txtCaption.Text = "Search results for '" + searchString + "'";

            // This is subscribed before Init, which starts the first load, so the empty-result
            // check also covers that first load.
            grpApps.DataLoaded += grpApps_DataLoaded;

            dsApps = guiManager.DataManager.GetAppsDataSource(searchString);
            grpApps.Init(dsApps, a => new AppOverviewItem(guiManager, a, true, true, true), MxAppStoreGroupBoxStyle.List, 0);
        }

        private void grpApps_DataLoaded()
        {
            // Nothing changes when results exist; this check runs after every successful page
            // load.
            if (grpApps.IsEmpty)
            {
                txtMessage.Text = "Nothing found for '" + searchString + "'";
                txtMessage.Visibility = System.Windows.Visibility.Visible;
                grpApps.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
    }
}
