/*
 * Builds Eto context menus from menu item models and ties them to execution monitoring. Opening
 * starts the monitor when a target context is given, closing runs a mouse click workaround, and
 * the Closed event stops monitoring the same models. MenuItemBuilder creates the items before the
 * menu is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Controls.Menus;

[Service]
public class ContextMenuUtils : IContextMenuUtils
{
    void IContextMenuUtils.ShowContextMenu(IReadOnlyCollection<MenuItemModel> menuItemModels, object targetContext)
    {
        // BuildContextMenu returns null for an empty list on Windows, and the null-conditional
        // call then shows nothing.
        BuildContextMenu(menuItemModels, targetContext)?.Show();
    }
        
    public static ContextMenu BuildContextMenu([NotNull] IReadOnlyCollection<MenuItemModel> menuItemModels, object targetContext = null)
    {
        if (menuItemModels == null)
        {
            throw new ArgumentNullException(nameof(menuItemModels));
        }
        
        // An empty list yields no menu only on Windows; on other platforms an empty ContextMenu is
        // still built.
        if (!menuItemModels.Any() && RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            return null;
        }

        return BuildContextMenuInternal(menuItemModels, targetContext);
    }
    
    /// <summary>
    /// Resolved on first use and then shared by all menus built here.
    /// </summary>
    private static readonly Lazy<IMenuExecuteMonitor> menuExecuteMonitor = new(() => DIContainer.ServiceLocator.ObsoleteResolve<IMenuExecuteMonitor>());

    private static ContextMenu BuildContextMenuInternal(IEnumerable<MenuItemModel> menuItemModels, object targetContext)
    {
        var menu = new ContextMenu();
        // The handlers capture the model list, so StopMonitor on close unsubscribes exactly the
        // items that StartMonitor subscribed.
        menu.Opening += (_, _) => OnContextMenuOpening(menuItemModels, targetContext);
        menu.Closing += (_, _) => OnContextMenuClosing();
        menu.Closed += (_, _) => OnContextMenuClosed(menuItemModels);
        
        MenuItemBuilder.CollectMenuItems(menu.Items, menuItemModels);
        return menu;
    }
    
    private static void OnContextMenuOpening(IEnumerable<MenuItemModel> menuItemModels, object targetContext)
    {
        // With no target context the monitor is never started, and StopMonitor on close then finds
        // no subscriptions for these items and does nothing.
        if (targetContext != null)
        {
            menuExecuteMonitor.Value.StartMonitor(menuItemModels, targetContext);
        }
    }

    private static void OnContextMenuClosing()
    {
        DIContainer.ServiceLocator.ObsoleteResolve<IEtoToWinFormsMouseClickWorkaround>().MouseClickWorkAround();
    }

    private static void OnContextMenuClosed(IEnumerable<MenuItemModel> menuItemModels)
    {
        menuExecuteMonitor.Value.StopMonitor(menuItemModels);
    }
}
