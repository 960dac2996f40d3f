/*
 * Builds the View menu: a Debug Windows parent item, Full Screen on Windows only, Distraction Free
 * Mode, Reset Layout, and one item per enabled tool window provider plus any extra items it
 * supplies. The list is built on the first GetMenuItems call and reused after that. UpdateUI keeps
 * the check marks and the distraction-free enabled state in step with the main window manager. It
 * runs on the GUI thread after project open or close and after full-screen or distraction-free
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using IGuiThreadExecutor = Zenranix.Modeler.Core.Gui.IGuiThreadExecutor;

namespace Zenranix.Modeler.Core.View.Menus
{
    [Service]
    internal class ViewMenuItemsProvider : IMenuItemsProvider
    {
        private readonly IMainWindowManager mainWindowManager;
        private readonly IToolWindowManager toolWindowManager;
        private readonly IProjectManager projectManager;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly IEnumerable<IToolWindowProvider> toolWindowProviders;
        /// <summary>
        /// Filled once by AddMenuItems. The debug item is always added, so the list never becomes
        /// empty again and GetMenuItems never rebuilds it.
        /// </summary>
        private readonly List<IMenuItemViewModel> viewMenuItems = [];
        private readonly IMenuItemViewModel debugWindowsViewModel;
        private readonly CheckMenuItemViewModel fullScreenMenuItem;
        private readonly CheckMenuItemViewModel distractionFreeModeMenuItem;

        private readonly ProjectEnabledMenuItemViewModel resetLayoutMenuItem;

        public ViewMenuItemsProvider(
            IMainWindowManager mainWindowManager,
            IToolWindowManager toolWindowManager,
            IProjectManager projectManager,
            IGuiThreadExecutor guiThreadExecutor,
            IEnumerable<IToolWindowProvider> toolWindowProviders)
        {
            this.mainWindowManager = mainWindowManager;
            this.toolWindowManager = toolWindowManager;
            this.projectManager = projectManager;
            this.guiThreadExecutor = guiThreadExecutor;
            this.toolWindowProviders = toolWindowProviders;

            // Its own action does nothing. Tool windows registered under
            // DynamicallyAddedMenuKind.DebugWindows are appended to it as sub-items.
            debugWindowsViewModel = new MenuItemViewModel(TopLevelMenu.View, 30,
                Localizations.I18n("Debu&g Windows"), () => { }, isEnabled: true,
                separatorBefore: true, separatorAfter: true);
            
            fullScreenMenuItem = new CheckMenuItemViewModel(
                TopLevelMenu.View, 40, Localizations.I18n("Full Screen"), FullScreen, null, isEnabled: true,
                shortcutKey: Keys.F11);

            // Starts checked to match the manager's current mode but disabled; UpdateUI enables it
            // once a project is open.
            distractionFreeModeMenuItem = new CheckMenuItemViewModel(
                TopLevelMenu.View, 41, Localizations.I18n("Distraction Free Mode"), ToggleDistractionFreeMode, null,
                _isChecked: mainWindowManager.DistractionFreeMode, isEnabled: false, shortcutKey: Keys.Shift | Keys.F11);

            // Enabled through ProjectEnabledMenuItemViewModel, so it stays off while no project is
            // open.
            resetLayoutMenuItem = new ProjectEnabledMenuItemViewModel(projectManager, TopLevelMenu.View, 42,
                Localizations.I18n(StringUtil.Ellipsify("Reset La&yout")), () => mainWindowManager.ResetToolWindowsLayout());

            this.projectManager.ProjectOpened += (_, _) => UpdateUI();
            this.projectManager.ProjectClosed += (_, _) => UpdateUI();
            this.mainWindowManager.FullScreenChanged += UpdateUI;
            this.mainWindowManager.DistractionFreeModeChanged += UpdateUI;
        }

        public IEnumerable<IMenuItemViewModel> GetMenuItems()
        {
            if (viewMenuItems.Count == 0)
            {
                AddMenuItems();
            }

            return viewMenuItems;
        }

        /// <summary>
        /// Only flips the manager's flag; the check mark is refreshed by UpdateUI when the manager
        /// raises FullScreenChanged.
        /// </summary>
        private void FullScreen(object sender, EventArgs e)
        {
            mainWindowManager.IsFullScreen = !mainWindowManager.IsFullScreen;
        }

        private void ToggleDistractionFreeMode(object sender, EventArgs e)
        {
            // Copies the item's check state into the manager instead of toggling, so the manager
            // ends up matching what the menu shows. The assignment is posted through the GUI
            // thread executor.
            guiThreadExecutor.Execute(() =>
            {
                mainWindowManager.DistractionFreeMode = distractionFreeModeMenuItem.IsChecked;
            });
        }

        private void UpdateUI()
        {
            // Read before the GUI-thread call, so it reflects the project state at the moment the
            // event fired.
            var anAppOpened = projectManager.Project != null;

            guiThreadExecutor.Execute(() =>
            {
                distractionFreeModeMenuItem.IsEnabled = anAppOpened;
                distractionFreeModeMenuItem.IsChecked = mainWindowManager.DistractionFreeMode;
                fullScreenMenuItem.IsChecked = mainWindowManager.IsFullScreen;
            });
        }

        private void AddToolWindowMenuItems()
        {
            // Disabled providers get no item of their own and contribute no extra items.
            foreach (var toolWindowProvider in toolWindowProviders.Where(p => p.IsEnabled))
            {
                var menuItem = new ProjectEnabledMenuItemViewModel(projectManager, TopLevelMenu.View,
                    toolWindowProvider.MenuItemPosition, toolWindowProvider.MenuItemTitle,
                    () => toolWindowManager.ActivateToolWindow(toolWindowProvider.Id));

                // None puts the item straight into the View menu, and DebugWindows appends it as a
                // sub-item of Debug Windows. Any other kind adds no item, though the provider's
                // extra items below are still added.
                switch (toolWindowProvider.DynamicallyAddedMenu)
                {
                    case DynamicallyAddedMenuKind.None:
                        viewMenuItems.Add(menuItem);
                        break;

                    case DynamicallyAddedMenuKind.DebugWindows:
                    // Append yields a new sequence that is assigned back, adding one sub-item for
                    // each DebugWindows provider.
                    debugWindowsViewModel.MenuItems = debugWindowsViewModel.MenuItems.Append(menuItem);
                        break;
                }

                viewMenuItems.AddRange(toolWindowProvider.GetExtraMenuItems());
            }
        }

        private void AddMenuItems()
        {
            viewMenuItems.Add(debugWindowsViewModel);
            // Full Screen appears only on Windows; elsewhere the item still exists and UpdateUI
            // still updates it, but it is not in the menu.
            if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
            {
                viewMenuItems.Add(fullScreenMenuItem);
            }

            viewMenuItems.Add(distractionFreeModeMenuItem);

            viewMenuItems.Add(resetLayoutMenuItem);

            AddToolWindowMenuItems();
        }
    }
}
