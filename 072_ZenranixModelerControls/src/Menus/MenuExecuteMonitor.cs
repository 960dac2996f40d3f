/*
 * Forwards menu item executions to every registered execute handler. StartMonitor subscribes a
 * handler to each item's Executed event that passes the item, its path and the target context on.
 * StopMonitor runs the stored unsubscriptions and drops them.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Menus;

[Service]
public class MenuExecuteMonitor : IMenuExecuteMonitor
{
    private readonly IEnumerable<IMenuItemExecuteHandler> handlers;
    /// <summary>
    /// Holds, per item, the actions that undo each subscription made by StartMonitor.
    /// </summary>
    private readonly IDictionary<MenuItemModel, List<Action>> clearItemsSubscriptions = new Dictionary<MenuItemModel, List<Action>>();

    public MenuExecuteMonitor(IEnumerable<IMenuItemExecuteHandler> handlers)
    {
        this.handlers = handlers;
    }
        
    public void StartMonitor(IEnumerable<MenuItemModel> items, object targetContext)
    {
        foreach (var item in items)
        {
            item.Executed += OnMenuItemExecuted;
            if (!clearItemsSubscriptions.ContainsKey(item))
            {
                clearItemsSubscriptions.Add(item, new List<Action>());
            }
            // Each StartMonitor call adds another subscription and another undo action. Starting
            // twice for one item therefore makes the handlers run twice until StopMonitor removes
            // both.
            clearItemsSubscriptions[item].Add(() => item.Executed -= OnMenuItemExecuted);
            continue;

            // A local function per item captures targetContext, so each subscription reports the
            // context it was started with.
            void OnMenuItemExecuted(object sender, MenuItemExecutedEventArgs e)
            {
                foreach (var handler in handlers)
                {
                    handler.HandleItemExecuted((MenuItemModel)sender, e.ItemPath, targetContext);
                }
            }
        }
    }

    public void StopMonitor(IEnumerable<MenuItemModel> items)
    {
        foreach (var item in items)
        {
            if (clearItemsSubscriptions.TryGetValue(item, out var unsubscriptions))
            {
                unsubscriptions.ForEach(action => action.Invoke());
                clearItemsSubscriptions.Remove(item);
            }
        }
    }
}
