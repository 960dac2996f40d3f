/*
 * Base model for a menu entry, holding its text, icon, shortcut, enabled state and tooltip, plus a
 * WinForms-side icon and shortcut. Subclasses wrap their actions with CreateMenuAction, so running
 * the action first raises Executed, which MenuExecuteMonitor listens to.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.Menus;

public class MenuItemModel
{
    public LocalizableString Text { get; set; }
    [CanBeNull]
    public Image Icon { get; }
    public Keys Shortcut { get; }
    public bool Enabled { get; set; }
    public string ToolTip { get; set; }
    /// <summary>
    /// The icon and shortcut a WinForms menu shows for this item (MenuUtil.CreateToolStripItem).
    /// </summary>
    [CanBeNull]
    public System.Drawing.Image LegacyIcon { get; set; }
    public System.Windows.Forms.Keys LegacyShortcut { get; set; }

    public event EventHandler<MenuItemExecutedEventArgs> Executed;

    public MenuItemModel(
        LocalizableString text,
        Image icon = null,
        Keys shortcut = Keys.None,
        bool enabled = true)
    {
        Text = text;
        Icon = icon;
        Shortcut = shortcut;
        Enabled = enabled;
    }

    protected virtual void OnExecuted(IEnumerable<MenuItemModel> itemPath)
    {
        Executed?.Invoke(this, new MenuItemExecutedEventArgs(itemPath));
    }

    /// <summary>
    /// Returns null for a null action, so callers can keep using null-conditional invokes.
    /// Otherwise Executed is raised with the path [this] before the wrapped action runs, so
    /// listeners see the execution even if the action throws.
    /// </summary>
    protected Action CreateMenuAction(Action action)
    {
        if (action == null)
        {
            return null;
        }

        return () =>
        {
            OnExecuted(new[] { this });
            action.Invoke();
        };
    }

    /// <summary>
    /// Same wrapping for actions that take one argument, which is passed through unchanged.
    /// </summary>
    protected Action<T> CreateMenuAction<T>(Action<T> action)
    {
        if (action == null)
        {
            return null;
        }

        return param =>
        {
            OnExecuted(new[] { this });
            action.Invoke(param);
        };
    }
}
