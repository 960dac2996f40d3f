/*
 * Eto WPF platform handler that backs AppStoreTabContent with an AppStoreControl and forwards
 * initialization, navigation and privacy calls to it. CreateControl must have run before Init or
 * any other call, because it is the only place appStoreControl is assigned.
 */
using System.Windows.Controls;

using Zenranix.Modeler.AppStore.Windows.States;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.AppStoreIntegration;
using Zenranix.Modeler.Core.View.AppStore;
using static Zenranix.Modeler.Core.View.AppStore.AppStoreTabContent;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.AppStore.Windows
{
	[PlatformHandler(typeof(IAppStoreTabContentHandler))]
	public class AppStoreTabContentHandler : Eto.Wpf.Forms.WpfFrameworkElement<UserControl, AppStoreTabContent, IAppStoreTabContentCallback>, IAppStoreTabContentHandler
	{
		private AppStoreControl appStoreControl;

		/// <summary>
		/// The color is only stored; nothing here applies it to the WPF control.
		/// </summary>
		public override Eto.Drawing.Color BackgroundColor { get; set; }

		protected override UserControl CreateControl()
		{
            appStoreControl = new AppStoreControl();
			return appStoreControl;
		}

        public void Init(IAppStoreAppImporter appStoreAppImporter, IAppStoreDataManagerFactory appStoreDataManagerFactory,
            ISignInManager signInManager, IAppStoreAppImporterUI appStoreAppImporterUI)
		{
			appStoreControl.Init(appStoreAppImporter, appStoreDataManagerFactory, signInManager, appStoreAppImporterUI);
			// Null routes through AppStoreGuiManager.OpenSubCategory to NavigateHome, so the first
			// page is Home with Public privacy.
			appStoreControl.OpenSubCategory(null);
		}

		public void OpenSubCategory(MxSubcategory subCategory)
		{
			appStoreControl.OpenSubCategory(subCategory);
		}

        public void OpenApp(string appId)
        {
            appStoreControl.OpenApp(appId);
        }

		public void SetPrivacyType(PrivacyType privacyType)
		{
			appStoreControl.SetPrivacyType(privacyType);
		}
	}
}
