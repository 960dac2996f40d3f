/*
 * Sets the banner title to a marketplace name picked by privacy type: Public, Corporate and
 * Private each have their own text, and any other value leaves the previous title unchanged,
 * because the chain has no else branch.
 */
using System.Windows.Controls;

using Zenranix.Modeler.AppStoreConnector;

namespace Zenranix.Modeler.AppStore.Windows
{
	public partial class AppStoreBannerControl
	{
        public AppStoreBannerControl()
        {
            InitializeComponent();
        }

	    public void ApplyPrivacyType(PrivacyType privacyType)
	    {
	        if (privacyType == PrivacyType.Public)
	        {
	            appStoreTitle.Text = "Marketplace";
            }
	        else if (privacyType == PrivacyType.Corporate)
	        {
	            appStoreTitle.Text = "Zenranix Community Marketplace";
            }
	        else if (privacyType == PrivacyType.Private)
	        {
	            appStoreTitle.Text = "Enterprise Marketplace";
            }
	    }
    }
}
