/*
 * Menu model for a plain command item that stores the action to run. Extra constructors also take
 * the icon and shortcut a WinForms menu uses, and one of them converts WinForms keys to Eto keys.
 */
using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.Menus;

public class ActionMenuItemModel : MenuItemModel
{
    private Action action;

    public ActionMenuItemModel(
        LocalizableString text,
        Action action = null,
        Image icon = null,
        Keys shortcut = Keys.None,
        bool enabled = true)
        : base(text, icon, shortcut, enabled)
    {
        Action = action;
    }

    /// <summary>
    /// The form that also takes the WinForms-era icon, which a WinForms menu shows (LegacyIcon).
    /// </summary>
    public ActionMenuItemModel(LocalizableString text, Action action, Image icon, System.Drawing.Image legacyIcon, Keys shortcut = Keys.None, bool enabled = true)
        : this(text, action, icon, shortcut, enabled)
    {
        LegacyIcon = legacyIcon;
    }

    /// <summary>
    /// The WinForms key value is kept as LegacyShortcut and is also converted through
    /// KeysUtil.ConvertKeys for the Eto Shortcut.
    /// </summary>
    public ActionMenuItemModel(LocalizableString text, Action action, Image icon, System.Drawing.Image legacyIcon, System.Windows.Forms.Keys shortcut, bool enabled)
        : this(text, action, icon, KeysUtil.ConvertKeys(shortcut), enabled)
    {
        LegacyIcon = legacyIcon;
        LegacyShortcut = shortcut;
    }

    /// <summary>
    /// The setter stores a wrapper from CreateMenuAction, so reading Action returns that wrapper
    /// rather than the assigned delegate. The wrapper raises Executed before calling the given
    /// delegate, and assigning null stores null.
    /// </summary>
    [CanBeNull]
    public Action Action
    {
        get { return action; }
        set { action = CreateMenuAction(value); }
    }
}
