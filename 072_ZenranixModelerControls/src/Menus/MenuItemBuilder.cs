/*
 * Turns menu item models into Eto menu items appended to a collection, recursing into submenus.
 * Each model is matched by type in a fixed order: separators, toggles, radios, submenus, action
 * items, and finally a plain button for anything else. Commands created here call the model's
 * Action. When that action was wrapped by MenuItemModel.CreateMenuAction, it also raises Executed.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Menus;

public static class MenuItemBuilder
{
    public static void CollectMenuItems(MenuItemCollection menu, IEnumerable<MenuItemModel> items)
    {
        // Cases are tried in order and the first matching type wins, so a model that matches
        // several types gets the earliest case.
        foreach (var item in items)
        {
            switch (item)
            {
                case SeparatorMenuItemModel _:
                    // A separator is skipped at the top of a collection and right after another
                    // separator. For example, models [separator, A, separator, separator, B] give
                    // [A, separator, B].
                    if (!menu.Any() || menu.Last() is SeparatorMenuItem)
                    {
                        break;
                    }

                    menu.Add(new SeparatorMenuItem());
                    break;
                case ToggleMenuItemModel itemModelCheckbox:
                    var checkCommand = new CheckCommand((s, e) =>
                    {
                        // The model's Checked is updated from the command before the action runs,
                        // so the action sees the new state.
                        itemModelCheckbox.Checked = ((CheckCommand)s).Checked;
                        itemModelCheckbox.Action?.Invoke(itemModelCheckbox.Checked);
                    })
                    {
                        MenuText = itemModelCheckbox.Text,
                        Image = itemModelCheckbox.Icon,
                        Shortcut = itemModelCheckbox.Shortcut,
                        Enabled = itemModelCheckbox.Enabled,
                        Checked = itemModelCheckbox.Checked,
                        ToolTip = itemModelCheckbox.ToolTip
                    };
                    menu.Add(new ToggleMenuItem(checkCommand));
                    break;
                case RadioMenuItemModel itemModelRadio:
                    var radioCommand = new RadioCommand((s, e) =>
                    {
                        // Unlike the toggle case, the model's Checked is not written back here,
                        // and the action receives the command's state.
                        itemModelRadio.Action?.Invoke(((RadioCommand)s).Checked);
                    })
                    {
                        MenuText = itemModelRadio.Text,
                        Image = itemModelRadio.Icon,
                        Shortcut = itemModelRadio.Shortcut,
                        Enabled = itemModelRadio.Enabled,
                        Checked = itemModelRadio.Checked,
                        ToolTip = itemModelRadio.ToolTip
                    };
                    menu.Add(new RadioMenuItem(radioCommand));
                    break;
                case SubMenuItemModel subMenuItemModel:
                    // Gets the submenu with this text, creating it if needed, so the children are
                    // added under it recursively.
                    var buttonMenu = menu.GetSubmenu(subMenuItemModel.Text, 0, true, true);
                    buttonMenu.Image = subMenuItemModel.Icon;
                    buttonMenu.Enabled = subMenuItemModel.Enabled;
                    buttonMenu.ToolTip = subMenuItemModel.ToolTip;
                    CollectMenuItems(buttonMenu.Items, subMenuItemModel.Children);
                    break;
                case ActionMenuItemModel itemModelButton:
                    var command = new Command((s, e) =>
                    {
                        itemModelButton.Action?.Invoke();
                    })
                    {
                        MenuText = itemModelButton.Text,
                        Image = itemModelButton.Icon,
                        Shortcut = itemModelButton.Shortcut,
                        Enabled = itemModelButton.Enabled,
                        ToolTip = itemModelButton.ToolTip
                    };
                    menu.Add(new ButtonMenuItem(command));
                    break;
                // Any other model becomes a button with no command, so choosing it runs nothing
                // from here.
                default:
                    menu.Add(new ButtonMenuItem
                    {
                        Text = item.Text,
                        Image = item.Icon,
                        Shortcut = item.Shortcut,
                        Enabled = item.Enabled,
                        ToolTip = item.ToolTip
                    });
                    break;
            }
        }
    }
}
