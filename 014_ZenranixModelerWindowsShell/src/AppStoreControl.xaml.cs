/*
 * Hosts the app store view, whose navigation logic lives in an AppStoreGuiManager created by Init.
 * The manager raises Navigate with the control to show; the handler swaps that control into the
 * content grid and refreshes the nav bar. Nav bar events and the public Open methods are forwarded
 * to the manager, so Init must run before any of them.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Zenranix.Modeler.WindowsShell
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

        /// <summary>
        /// Until this runs guiManager is null, and every forwarding method would fail. A second
        /// call builds a new manager and subscribes to it as well.
        /// </summary>
        public void Init(IAppStoreContainer appStoreContainer)
        {
            guiManager = new AppStoreGuiManager(appStoreContainer);
            guiManager.Navigate += guiManager_Navigate;
        }

        private void guiManager_Navigate(UserControl userControl, PrivacyType privacyType, Boolean updatePrivacyType, Boolean enablePrivacyType)
        {
            // Clearing first keeps exactly one content control in the grid after each navigation.
            grdContents.Children.Clear();
            grdContents.Children.Add(userControl);
            userControl.HorizontalAlignment = HorizontalAlignment.Stretch;
            userControl.VerticalAlignment = VerticalAlignment.Stretch;
            // Back/forward availability is read after the navigation, so the toolbar reflects the
            // manager's updated history.
            navBar.UpdateToolbar(guiManager.AllowNavigateBack, guiManager.AllowNavigateForward, privacyType, updatePrivacyType, enablePrivacyType);
        }

        public void OpenSubCategory(MxSubcategory subCategory)
        {
            guiManager.OpenSubCategory(subCategory);
        }

        public void OpenApp(String appId)
        {
            guiManager.OpenApp(appId);
        }

        public void OpenZenranixSsoModule()
        {
            guiManager.OpenZenranixSsoModule();
        }

        #region Event Handlers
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

        private void navBar_SearchClicked(String searchText, PrivacyType privacyType)
        {
            // Each search enters a fresh state carrying the typed text and the chosen privacy
            // type.
            guiManager.EnterState(new SearchResultsState(guiManager, searchText, privacyType));
        }

        private void navBar_ComboboxClicked(PrivacyType privacyType)
        {
            SetPrivacyType(privacyType);
        }

        /// <summary>
        /// Updates the combobox first, with both flags set to true, then applies the type to the
        /// manager and then to the banner, so all three show the same type.
        /// </summary>
        public void SetPrivacyType(PrivacyType privacyType)
        {
            navBar.UpdatePrivacyCombobox(privacyType, true, true);
            guiManager.ApplyPrivacyType(privacyType);
            banner.ApplyPrivacyType(privacyType);
        }
        #endregion Event Handlers
    }
}
