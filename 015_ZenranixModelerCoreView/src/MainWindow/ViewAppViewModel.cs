/*
 * View model for the "view app" dock control. It mirrors the visibility of the offline and
 * on-device entries from the view-app menu items, and it exposes commands that set the dock button
 * icon before running the matching menu item's command. Every project, deployment, local runner or
 * menu update triggers UpdateUI, which re-reads visibility on the GUI thread and resets the icon
 * to the desktop one. It also collects dock buttons from all injected providers, in ascending
 * order of their sort key.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.Menus;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.MainWindow
{
    [Service]
    public class ViewAppViewModel : ViewModel, IViewAppViewModel
    {
        /// <summary>
        /// UpdateUI marshals through this, because the events it answers can be raised off the GUI
        /// thread.
        /// </summary>
        private readonly IGuiThreadExecutor guiThreadExecutor;
        /// <summary>
        /// The single source of the menu items. Both the commands and the visibility flags look
        /// them up by caption text.
        /// </summary>
        private readonly IViewAppMenuItemsProvider viewAppMenuItemsProvider;

        private bool isViewAppEnabled;
        private bool isPhoneWebOfflineVisible;
        private bool isResponsiveWebOfflineVisible;
        private bool isTabletWebOfflineVisible;
        private bool isViewOnYourDeviceVisible;
        private bool isOfflineSeparatorVisible;
        private Image viewAppButtonIcon;

        [UsedImplicitly]
        public ObservableCollection<MxDockButtonViewModel> ButtonViewModels { get; } =
            new ObservableCollection<MxDockButtonViewModel>();

        public ViewAppViewModel(
            IDeploymentManager deploymentManager,
            IProjectManager projectManager,
            ILocalRunner localRunner,
            IGuiThreadExecutor guiThreadExecutor,
            IViewAppMenuItemsProvider viewAppMenuItemsProvider,
            IEnumerable<IMxDockButtonProvider> buttonProviders)
        {
            this.guiThreadExecutor = guiThreadExecutor;
            this.viewAppMenuItemsProvider = viewAppMenuItemsProvider;

            projectManager.ProjectOpened += (p, b) => UpdateUI();
            projectManager.ProjectClosed += (p, b) => UpdateUI();

            // Buttons from all providers are merged and sorted by the second tuple value.
            // Providers yielding (b1,20),(b2,5) and (b3,10) give b2, b3, b1. LINQ's OrderBy is
            // stable, so ties keep provider order.
            ButtonViewModels.AddRange(buttonProviders
                .SelectMany(p => p.GetDockButtons())
                .OrderBy(x => x.Item2)
                .Select(x => x.Item1));

            // Any of these events causes a full refresh. The handlers are never detached, so this
            // view model lives as long as these sources.
            deploymentManager.RunModeChanged += _ => UpdateUI();
            localRunner.RuntimeLaunching += UpdateUI;
            localRunner.RuntimeStarted += UpdateUI;
            localRunner.RuntimeStartFailed += _ => UpdateUI();
            localRunner.RuntimeStopped += UpdateUI;
            localRunner.NativePackagerLaunching += UpdateUI;
            localRunner.NativePackagerStarted += UpdateUI;
            localRunner.NativePackagerStopped += UpdateUI;
            viewAppMenuItemsProvider.MenuItemsUpdated += UpdateUI;

            // Commands are created before the first refresh. The first UpdateUI already requires
            // every looked-up caption to exist in the menu provider.
            CreateCommands();
            UpdateUI();
        }

        /// <summary>
        /// Unlike the other flags it has a public setter, and nothing in this class assigns it.
        /// </summary>
        public bool IsViewAppEnabled
        {
            get => isViewAppEnabled;
            set => SetField(ref isViewAppEnabled, value);
        }

        public bool IsResponsiveWebOfflineVisible
        {
            get => isResponsiveWebOfflineVisible;
            private set => SetField(ref isResponsiveWebOfflineVisible, value);
        }

        public bool IsTabletWebOfflineVisible
        {
            get => isTabletWebOfflineVisible;
            private set => SetField(ref isTabletWebOfflineVisible, value);
        }

        public bool IsPhoneWebOfflineVisible
        {
            get => isPhoneWebOfflineVisible;
            private set => SetField(ref isPhoneWebOfflineVisible, value);
        }

        public bool IsOfflineSeparatorVisible
        {
            get => isOfflineSeparatorVisible;
            private set => SetField(ref isOfflineSeparatorVisible, value);
        }

        public bool IsViewOnYourDeviceVisible
        {
            get => isViewOnYourDeviceVisible;
            private set => SetField(ref isViewOnYourDeviceVisible, value);
        }

        public Image ViewAppButtonIcon
        {
            get => viewAppButtonIcon;
            private set => SetField(ref viewAppButtonIcon, value);
        }

        /// <summary>
        /// These captions are both display text and lookup keys. Each must equal the Text of a menu
        /// item from the provider exactly, or GetMenuItem throws.
        /// </summary>
        public string ResponsiveWeb => "Responsive Web";
        public string TabletWeb => "Tablet Web";
        public string PhoneWeb => "Phone Web";

        public string ResponsiveWebOffline => "Responsive Web Offline";
        public string TabletWebOffline => "Tablet Web Offline";
        public string PhoneWebOffline => "Phone Web Offline";

        public string ViewOnYourDevice => "View on Your Device";

        #region ICommands

        public ICommand ResponsiveBrowserCommand { get; private set; }
        public ICommand TabletBrowserCommand { get; private set; }
        public ICommand PhoneBrowserCommand { get; private set; }

        public ICommand ResponsiveWebOfflineCommand { get; private set; }
        public ICommand TabletWebOfflineCommand { get; private set; }
        public ICommand PhoneWebOfflineCommand { get; private set; }

        public ICommand ViewInZenranixAppCommand { get; private set; }

        /// <summary>
        /// Scans the provider's current items on each call and takes the first one whose Text
        /// matches. First throws InvalidOperationException when there is no match.
        /// </summary>
        private IMenuItemViewModel GetMenuItem(string menuItemText) => viewAppMenuItemsProvider.GetMenuItems().First(x => x.Text == menuItemText);

        private void CreateCommands()
        {
            // Each command sets its device icon and then runs the menu item's own command. A later
            // UpdateUI puts the desktop icon back.
            ResponsiveBrowserCommand = new MxDockCommand(() =>
            {
                ViewAppButtonIcon = EtoIcons.DesktopWhite;
                GetMenuItem(ResponsiveWeb).Command.Execute();
            });
            TabletBrowserCommand = new MxDockCommand(() =>
            {
                ViewAppButtonIcon = EtoIcons.TabletWhite;
                GetMenuItem(TabletWeb).Command.Execute();
            });
            PhoneBrowserCommand = new MxDockCommand(() =>
            {
                ViewAppButtonIcon = EtoIcons.PhoneWhite;
                GetMenuItem(PhoneWeb).Command.Execute();
            });

            ResponsiveWebOfflineCommand = new MxDockCommand(() =>
            {
                ViewAppButtonIcon = EtoIcons.DesktopOffline;
                GetMenuItem(ResponsiveWebOffline).Command.Execute();
            });
            TabletWebOfflineCommand = new MxDockCommand(() =>
            {
                ViewAppButtonIcon = EtoIcons.TabletOffline;
                GetMenuItem(TabletWebOffline).Command.Execute();
            });
            PhoneWebOfflineCommand = new MxDockCommand(() =>
            {
                ViewAppButtonIcon = EtoIcons.PhoneOffline;
                GetMenuItem(PhoneWebOffline).Command.Execute();
            });

            ViewInZenranixAppCommand = new MxDockCommand(() =>
            {
                ViewAppButtonIcon = EtoIcons.HybridMobileWhite;
                GetMenuItem(ViewOnYourDevice).Command.Execute();
            });
        }

        #endregion

        /// <summary>
        /// Runs inside guiThreadExecutor, so property changes are raised from the GUI thread
        /// whatever thread fired the triggering event.
        /// </summary>
        private void UpdateUI() => guiThreadExecutor.Execute(() =>
        {
            IsResponsiveWebOfflineVisible = GetMenuItem(ResponsiveWebOffline).IsVisible;
            IsTabletWebOfflineVisible = GetMenuItem(TabletWebOffline).IsVisible;
            IsPhoneWebOfflineVisible = GetMenuItem(PhoneWebOffline).IsVisible;

            IsViewOnYourDeviceVisible = GetMenuItem(ViewOnYourDevice).IsVisible;

            // The separator is shown when at least one offline entry is visible. For example, only
            // tablet offline being visible still shows it.
            IsOfflineSeparatorVisible = IsResponsiveWebOfflineVisible || IsTabletWebOfflineVisible || IsPhoneWebOfflineVisible;
            // The icon is reset on every refresh, so a device icon picked by a command lasts only
            // until the next runner, project or menu event.
            ViewAppButtonIcon = EtoIcons.DesktopWhite;
        });
    }
}
