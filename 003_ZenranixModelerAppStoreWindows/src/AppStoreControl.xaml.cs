/*
 * Hosts the app store page area. Init builds an AppStoreGuiManager and subscribes to its Navigate
 * event. From then on, each navigation swaps the single child of grdContents and refreshes the nav
 * bar's back, forward and privacy controls. Nav bar handlers only forward to the manager. Init
 * must run before OpenSubCategory, OpenApp, SetPrivacyType or any nav handler, since guiManager
 * stays null until then. SetPrivacyType pushes one privacy type to the nav bar, the manager's
 * current state and the banner, in that order.
 */
using System.Windows.Controls;

using Zenranix.Modeler.AppStore.Windows.States;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.AppStoreIntegration;
using Zenranix.Modeler.Core.View.AppStore;
using Zenranix.Modeler.UserManagement;

namespace Zenranix.Modeler.AppStore.Windows
{
	/// <summary>
	/// Interaction logic for AppStoreControl.xaml
	/// </summary>
	public partial class AppStoreControl
	{
		private AppStoreGuiManager guiManager;

        public AppStoreControl()
        {
            InitializeComponent();
        }

		public void Init(IAppStoreAppImporter appStoreAppImporter, IAppStoreDataManagerFactory appStoreDataManagerFactory,
            ISignInManager signInManager, IAppStoreAppImporterUI appStoreAppImporterUI)
		{
			guiManager = new AppStoreGuiManager(appStoreAppImporter, appStoreDataManagerFactory, signInManager, appStoreAppImporterUI);
			// Subscribing here, before any page is entered, ensures the first state's control is
			// shown.
			guiManager.Navigate += guiManager_Navigate;
		}

		private void guiManager_Navigate(UserControl userControl, PrivacyType privacyType, bool updatePrivacyType, bool enablePrivacyType)
		{
			// Clearing before adding keeps exactly one page visible at a time.
			grdContents.Children.Clear();
			grdContents.Children.Add(userControl);
			userControl.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			userControl.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

			// The manager has already updated its history and future stacks before it raises
			// Navigate, so these flags describe the page now shown.
			navBar.UpdateToolbar(guiManager.AllowNavigateBack, guiManager.AllowNavigateForward, privacyType, updatePrivacyType, enablePrivacyType);
		}

		public void OpenSubCategory(MxSubcategory subCategory)
		{
            guiManager.OpenSubCategory(subCategory);
		}

        public void OpenApp(string appId)
        {
            guiManager.OpenApp(appId);
        }

        private void navBar_HomeClicked()
		{
			guiManager.NavigateHome();
		}
		private void navBar_BackClicked()
		{
			guiManager.NavigateBack();
		}
		private void navBar_ForwardClicked()
		{
			guiManager.NavigateForward();
		}
		private void navBar_SearchClicked(string searchText, PrivacyType privacyType)
		{
			// A search always enters a new state, which discards any forward history.
			guiManager.EnterState(new SearchResultsState(guiManager, searchText, privacyType));
		}

		private void navBar_ComboboxClicked(PrivacyType privacyType)
		{
			SetPrivacyType(privacyType);
		}

		public void SetPrivacyType(PrivacyType privacyType)
		{
			// Passing true twice enables the combobox and moves its selection only if it differs
			// from privacyType.
			navBar.UpdatePrivacyCombobox(privacyType, true, true);
			// The manager needs a current state here; Init through the tab handler enters Home
			// first, so one exists.
			guiManager.ApplyPrivacyType(privacyType);
            banner.ApplyPrivacyType(privacyType);
		}
	}
}
