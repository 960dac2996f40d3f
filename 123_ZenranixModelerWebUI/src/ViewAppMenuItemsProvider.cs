/*
 * Builds the Run menu items for viewing the app once, in the constructor, and afterwards only
 * changes which of them are visible. UpdateUI reads the open project's navigation, shows each
 * offline item only if its profile is enabled and the device item only if there is a navigation,
 * then raises MenuItemsUpdated. It runs at construction and on every project open and close. Each
 * browser item holds its own profile kind, while the device item opens the progressive web app
 * dialog.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.Menus;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.WebUI.ProgressiveWebApp;
using Zenranix.Modeler.WebUI.Projects;

namespace Zenranix.Modeler.WebUI
{
    /// <summary>
    /// The items of the toolbar's View App menu: the running app in the browser for each web
    /// profile of the open app's navigation, and the View Web App dialog for a device. An offline
    /// item is shown only when the navigation enables that offline profile, the device item only
    /// when an app is open; the set is read again when an app opens or closes.
    /// </summary>
    [Service]
    internal class ViewAppMenuItemsProvider : IViewAppMenuItemsProvider
    {
        private readonly IProjectManager projectManager;
        private readonly IRunProfileManager runProfileManager;
        private readonly IBrowserOpener browserOpener;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly IDialogManager dialogManager;
        private readonly IList<IMenuItemViewModel> menuItems;
        private readonly IDictionary<ProfileKind, IMenuItemViewModel> offlineItems;
        private readonly IMenuItemViewModel viewOnYourDeviceItem;

        public event Action MenuItemsUpdated;

        public ViewAppMenuItemsProvider(IProjectManager projectManager, IRunProfileManager runProfileManager, IBrowserOpener browserOpener,
            IGuiThreadExecutor guiThreadExecutor, IDialogManager dialogManager)
        {
            this.projectManager = projectManager;
            this.runProfileManager = runProfileManager;
            this.browserOpener = browserOpener;
            this.guiThreadExecutor = guiThreadExecutor;
            this.dialogManager = dialogManager;

            // The offline items are kept by kind so that UpdateUI can find each one's profile. The
            // same instances go into menuItems, so a visibility change shows in the list that is
            // handed out.
            offlineItems = new Dictionary<ProfileKind, IMenuItemViewModel>
            {
                { ProfileKind.ResponsiveOffline, CreateItem(4, "Responsive Web Offline", ProfileKind.ResponsiveOffline) },
                { ProfileKind.TabletOffline, CreateItem(5, "Tablet Web Offline", ProfileKind.TabletOffline) },
                { ProfileKind.PhoneOffline, CreateItem(6, "Phone Web Offline", ProfileKind.PhoneOffline) },
            };
            // Positions run from 1 to 7 in the same order as the list below.
            viewOnYourDeviceItem = new MenuItemViewModel(TopLevelMenu.Run, 7, "View on Your Device", ShowViewOnYourDevice);
            menuItems = new List<IMenuItemViewModel>
            {
                CreateItem(1, "Responsive Web", ProfileKind.Responsive),
                CreateItem(2, "Tablet Web", ProfileKind.Tablet),
                CreateItem(3, "Phone Web", ProfileKind.Phone),
                offlineItems[ProfileKind.ResponsiveOffline],
                offlineItems[ProfileKind.TabletOffline],
                offlineItems[ProfileKind.PhoneOffline],
                viewOnYourDeviceItem,
            };

            // The lambdas are never unsubscribed, so the provider keeps reacting for as long as
            // the project manager raises these events.
            projectManager.ProjectOpened += (project, isNew) => UpdateUI();
            projectManager.ProjectClosed += (project, isModelerClosing) => UpdateUI();
            // The first call sets visibility for a project that may already be open; its
            // MenuItemsUpdated has no handler yet, since none can subscribe before construction
            // ends.
            UpdateUI();
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public IEnumerable<IMenuItemViewModel> GetMenuItems() => menuItems;

        public void UpdateUI()
        {
            var navigation = projectManager.Project?.GetNavigation();
            foreach (var item in offlineItems)
                item.Value.IsVisible = navigation?.GetProfile(item.Key)?.Enabled == true;
            // The three online browser items are never hidden.
            viewOnYourDeviceItem.IsVisible = navigation != null;
            MenuItemsUpdated?.Invoke();
        }

        private IMenuItemViewModel CreateItem(double position, string text, ProfileKind kind) =>
            new MenuItemViewModel(TopLevelMenu.Run, position, text, () => OpenInBrowser(kind));

        private void OpenInBrowser(ProfileKind kind)
        {
            var project = projectManager.Project;
            // A click while no project is open does nothing.
            if (project != null)
                browserOpener.OpenBrowser(project.GetNavigation(), GetAppUrl(project), false, kind);
        }

        private void ShowViewOnYourDevice()
        {
            var project = projectManager.Project;
            if (project != null)
                dialogManager.ShowEtoDialog(new ProgressiveWebAppDialog(runProfileManager, project, guiThreadExecutor, browserOpener));
        }

        /// <summary>
        /// The app in the cloud sandbox, else the local run's application root URL.
        /// </summary>
        private string GetAppUrl(IProject project) => runProfileManager.IsSandbox
            ? runProfileManager.AppUrl
            : project.Settings.ConfigurationSettings.ActiveConfiguration.ApplicationRootUrl;
    }
}
