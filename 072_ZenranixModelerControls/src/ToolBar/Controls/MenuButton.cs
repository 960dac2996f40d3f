/*
 * Toolbar button that opens a menu. Its view model's Command is replaced by one that builds a
 * fresh Menu from MenuItems on each click and shows it at this button. The menu's opening and
 * closing switch the button's style.
 */
using System;
using Eto.Forms;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Menu = Zenranix.Modeler.Controls.Menus.Menu;

namespace Zenranix.Modeler.Controls.ToolBar.Controls;

internal class MenuButton : Button
{
    public MenuButton(MenuViewModel viewModel) : base(viewModel)
    {
        var menuCommand = new Command((s, e) =>
            {
                var menu = new Menu();
                // A new menu is built on every click. Each handler detaches itself on its first
                // call, so the button holds no subscription on the old menu.
                menu.Opening += this.OnMenuOpening;
                menu.Closing += this.OnMenuClosing;
                MenuItemBuilder.CollectMenuItems(menu.Items, viewModel.MenuItems);
                menu.Show(this);
            }
        );

        // The command's enabled state follows the view model's Enabled.
        menuCommand.BindDataContext((Command b) => b.Enabled, (MenuViewModel vm) => vm.Enabled);
        viewModel.Command = menuCommand;
    }

    private void OnMenuOpening(object sender, EventArgs e)
    {
        if (sender is not Menu menu)
        {
            return;
        }

        menu.Opening -= this.OnMenuOpening;
        this.Style = "ToolBarButtonOpenedMenuStyle";
    }

    private void OnMenuClosing(object sender, EventArgs e)
    {
        if (sender is not Menu menu)
        {
            return;
        }

        menu.Closing -= this.OnMenuClosing;
        this.Style = "ToolBarButtonClosedMenuStyle";
    }
}
