/*
 * View model for a checkable menu entry. The base view model gets a no-op action, so the check
 * behaviour lives in CheckAction and the optional CheckedChangedAction, while IsChecked raises
 * change notifications.
 */
using System;
using Eto.Forms;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.Menus;

public class CheckMenuItemViewModel : MenuItemViewModel
{
    private bool isChecked;
    public bool IsChecked
    {
        get { return isChecked; }
        set { SetField(ref isChecked, value); }
    }

    public Action<object, EventArgs> CheckAction { get; }
        
    public Action<object, EventArgs> CheckedChangedAction { get; }


    /// <summary>
    /// When this constructor is used, no checkedChangedAction argument exists, so
    /// CheckedChangedAction stays null.
    /// </summary>
    public CheckMenuItemViewModel(
        TopLevelMenu menu, int position, LocalizableString text,
        Action<object, EventArgs> checkAction, object tag,
        bool _isChecked = false,
        bool isEnabled = true,
        Keys shortcutKey = Keys.None,
        bool separatorBefore = false, bool separatorAfter = false)
        : base(menu, position, text, () => { }, isEnabled, shortcutKey, separatorBefore, separatorAfter)
    {
        // The initial state is assigned to the field directly, so construction raises no property
        // change for IsChecked.
        isChecked = _isChecked;
        CheckAction = checkAction;
        Tag = tag;
    }

    public CheckMenuItemViewModel(
        TopLevelMenu menu, int position, LocalizableString text,
        Action<object, EventArgs> checkAction, object tag,
        Action<object, EventArgs> checkedChangedAction,
        bool _isChecked = false,
        bool isEnabled = true,
        Keys shortcutKey = Keys.None,
        bool separatorBefore = false, bool separatorAfter = false)
        : base(menu, position, text, () => { }, isEnabled, shortcutKey, separatorBefore, separatorAfter)
    {
        isChecked = _isChecked;
        CheckAction = checkAction;
        Tag = tag;
        CheckedChangedAction = checkedChangedAction;
    }
}
