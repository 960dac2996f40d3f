/*
 * Lists the apps in one subcategory, filtered by the given privacy type, in a paged list box whose
 * caption names the subcategory. The group box's Init starts loading as soon as the control is
 * constructed.
 */
using System.Windows.Controls;
using Zenranix.Modeler.AppStore.Windows;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.AppStoreConnector.Proxies;

namespace Zenranix.Modeler.WindowsShell
{
    /// <summary>
    /// Interaction logic for SubCategoryDetails.xaml
    /// </summary>
    public partial class SubCategoryDetails : UserControl
    {
        public SubCategoryDetails(AppStoreGuiManager guiManager, MxSubcategory subCategory, PrivacyType privacyType)
        {
            InitializeComponent();

            txtName.Text = "Apps in category '" + subCategory.Name + "'";

            grpApps.Init(guiManager.DataManager.GetAppsDataSource(subCategory, privacyType),
                         o => new AppOverviewItem(guiManager, o, false, true, true),
                         MxAppStoreGroupBoxStyle.List, 0);
        }
    }
}
