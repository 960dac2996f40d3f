/*
 * Lists the apps that carry one tag in a paged list box whose caption names the tag. The group box
 * starts loading from the tag's data source as soon as the constructor calls Init.
 */
using System.Windows.Controls;
using Zenranix.Modeler.AppStore.Windows;
using Zenranix.Modeler.AppStoreConnector.Proxies;

namespace Zenranix.Modeler.WindowsShell
{
    /// <summary>
    /// Interaction logic for TagDetails.xaml
    /// </summary>
    public partial class TagDetails : UserControl
    {
        private const int PAGE_SIZE = 10;
        private AppStoreGuiManager guiManager;
        private MxTag tag;

        public TagDetails(AppStoreGuiManager guiManager, MxTag tag)
        {
            InitializeComponent();
            this.guiManager = guiManager;
            this.tag = tag;

            txtName.Text = "Apps with tag '" + tag.Caption + "'";

            grpApps.Init(guiManager.DataManager.GetAppsDataSource(tag),
                         o => new AppOverviewItem(guiManager, o, true, false, true),
                         MxAppStoreGroupBoxStyle.List, 0);
        }
    }
}
