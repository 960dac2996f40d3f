/*
 * Registers each tool window that an extension creates with the dock control and adds a matching
 * entry to the main menu. Each tool window gets an ExtensionToolWindowViewModel, which keeps title
 * and badge in step, and an ExtensionToolWindowView for its controls.
 */
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Core.View.Menus;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Extension.Interactive.ToolWindow;
using Zenranix.Modeler.Extension.Loader.ToolWindow;
using Zenranix.Modeler.Extension.Model;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Extension.Loader.ToolWindow
{
    public class ToolWindowUtil
    {
        private readonly IDockControlViewModel dockControlViewModel;
        private readonly IMainMenuViewModel mainMenuViewModel;

        public ToolWindowUtil(IDockControlViewModel dockControlViewModel, IMainMenuViewModel mainMenuViewModel)
        {
            this.dockControlViewModel = dockControlViewModel;
            this.mainMenuViewModel = mainMenuViewModel;
        }

        public void InitializeExtensionToolWindow(ExtensionToolWindowBase toolWindowExtension)
        {
            toolWindowExtension.CreateToolWindows().ForEach(toolWindowViewModel =>
            {
                var toolWindow = new ExtensionToolWindowViewModel(toolWindowViewModel);
                // The view and its wrapper are registered under the extension's Id, Title and
                // mapped dock position. The remaining arguments are the same for every extension
                // tool window.
                dockControlViewModel.RegisterToolWindow(new ExtensionToolWindowView(toolWindow, toolWindowViewModel),
                                                        toolWindow,
                                                        toolWindowViewModel.Id,
                                                        toolWindowViewModel.Title,
                                                        ToDefaultDockPosition(toolWindowViewModel.DefaultDockPosition),
                                                        200, false, 0, 99);
                
                // Add the tool window menu item to the main view model
                mainMenuViewModel.RegisterToolWindow(
                    toolWindow.ToolWindowViewModel, toolWindowViewModel.MenuItemPosition,
                    toolWindowViewModel.MenuItemTitle, 
                    Enumerable.Empty<Zenranix.Modeler.Controls.Menus.IMenuItemViewModel>);
            });
        }

        private static DefaultDockPosition ToDefaultDockPosition(DockPosition dockPosition)
        {
            // Left and Bottom map directly, while Right and any other value fall back to Right.
            switch (dockPosition)
            {
                case DockPosition.Left:
                    return DefaultDockPosition.Left;
                case DockPosition.Bottom:
                    return DefaultDockPosition.Bottom;
                default:
                    return DefaultDockPosition.Right;
            }
        }
    }
}
