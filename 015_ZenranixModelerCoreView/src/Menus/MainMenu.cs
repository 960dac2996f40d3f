/*
 * Builds the Eto menu bar from the main menu view model. Each top-level menu becomes a
 * ButtonMenuItem filled, in Position order, with the items whose MenuId matches. The first quit
 * item and the first about item go to the bar's QuitItem and AboutItem slots instead.
 * CreateMenuItem picks a separator, check or button control, and button items recurse into their
 * children and rebuild them when the view model reports a change. Most control properties are
 * bound to the view model, so later changes to text, visibility, enabled or checked state follow.
 */
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Eto;

namespace Zenranix.Modeler.Core.View.Menus
{
    internal class MainMenu : MenuBar
    {
        public MainMenu(IMainMenuViewModel mainMenuViewModel)
        {
            var menuItems = mainMenuViewModel.MenuItems;
            // The third tuple element is not used here; only the menu ID and caption matter.
            foreach (var (menuId, text, _) in mainMenuViewModel.TopLevelMenuItems)
            {
                var topLevelMenuItem = new ButtonMenuItem { Text = text };
                Items.Add(topLevelMenuItem);
                // About and quit entries are filtered out so that they are not added to any
                // top-level menu.
                menuItems
                    .Where(vm =>
                        vm.MenuId == menuId &&
                        !vm.IsAboutMenuItem &&
                        !vm.IsQuitMenuItem)
                    .OrderBy(vm => vm.Position)
                    .ForEach(vm =>
                    {
                        var item = CreateMenuItem(vm);
                        topLevelMenuItem.Items.Add(item);
                    });
            }

            // Only the first item flagged as quit is used; if there is none, QuitItem is left
            // unset.
            var quitMenuItemViewModel = menuItems.FirstOrDefault(vm => vm.IsQuitMenuItem);
            if (quitMenuItemViewModel != null)
            {
                QuitItem = CreateMenuItem(quitMenuItemViewModel);
            }

            var aboutMenuItemViewModel = menuItems.FirstOrDefault(vm => vm.IsAboutMenuItem);
            if (aboutMenuItemViewModel != null)
            {
                AboutItem = CreateMenuItem(aboutMenuItemViewModel);
            }
        }

        private static MenuItem CreateMenuItem(IMenuItemViewModel menuItemViewModel)
        {
            // Separator and check view models are tested before the button fallback, which accepts
            // any IMenuItemViewModel.
            if (menuItemViewModel is SeparatorMenuItemViewModel separatorMenuItemViewModel)
            {
                return CreateSeparatorMenuItem(separatorMenuItemViewModel);
            }

            if (menuItemViewModel is CheckMenuItemViewModel checkMenuItemViewModel)
            {
                return CreateCheckMenuItem(checkMenuItemViewModel);
            }

            return CreateButtonMenuItem(menuItemViewModel);
        }

        private static void CreateChildMenuItem(IMenuItemViewModel menuItemViewModel, ISubmenu submenu)
        {
            // Because this goes back through CreateMenuItem, nested view model children produce
            // submenus nested to any depth.
            foreach (var vmItem in menuItemViewModel.MenuItems)
            {
                submenu.Items.Add(CreateMenuItem(vmItem));
            }
        }

        private static MenuItem CreateSeparatorMenuItem(SeparatorMenuItemViewModel menuItemViewModel)
        {
            var separatorMenuItem = new SeparatorMenuItem();
            separatorMenuItem.Bind(
                /* target */ x => x.Visible,
                /* source */ menuItemViewModel,
                /* sourceProperty */ vm => vm.IsVisible);

            return separatorMenuItem;
        }

        private static MenuItem CreateCheckMenuItem(CheckMenuItemViewModel checkMenuItemViewModel)
        {
            // The command forwards execution to CheckAction, and its enabled, tag and checked
            // values are bound so the view model drives them.
            var checkCommand = new CheckCommand(
                (s, e) => checkMenuItemViewModel.CheckAction(s, e))
            {
                MenuText = checkMenuItemViewModel.Text,
                Shortcut = checkMenuItemViewModel.ShortcutKey,
            };
            checkCommand.Bind(
                /* target */ item => item.Enabled,
                /* source */ checkMenuItemViewModel,
                /* sourceProperty */ vm => vm.IsEnabled);
            checkCommand.Bind(
                /* target */ item => item.Tag,
                /* source */ checkMenuItemViewModel,
                /* sourceProperty */ vm => vm.Tag);

            checkCommand.Bind(
                /* target */ item => item.Checked,
                /* source */ checkMenuItemViewModel,
                /* sourceProperty */ vm => vm.IsChecked);

            if (checkMenuItemViewModel.Icon != null)
            {
                checkCommand.Image = checkMenuItemViewModel.Icon;
            }

            // The item binds text, visibility, checked state and tag in addition to those on its
            // command.
            var checkMenuItem = new CheckMenuItem(checkCommand);
            checkMenuItem.Bind(
                /* target */ x => x.Text,
                /* source */ checkMenuItemViewModel,
                /* sourceProperty */ vm => vm.Text);

            checkMenuItem.Bind(
                /* target */ x => x.Visible,
                /* source */ checkMenuItemViewModel,
                /* sourceProperty */ vm => vm.IsVisible);

            checkMenuItem.Bind(
                /* target */ x => x.Checked,
                /* source */ checkMenuItemViewModel,
                /* sourceProperty */ vm => vm.IsChecked);

            checkMenuItem.Bind(
                /* target */ x => x.Tag,
                /* source */ checkMenuItemViewModel,
                /* sourceProperty */ vm => vm.Tag);

            // The CheckedChangedAction is optional; when it is absent, no handler is attached.
            if (checkMenuItemViewModel.CheckedChangedAction != null)
            {
                checkMenuItem.CheckedChanged += (sender, args) => checkMenuItemViewModel.CheckedChangedAction(sender, args);
            }

            return checkMenuItem;
        }

        private static MenuItem CreateButtonMenuItem(IMenuItemViewModel menuItemViewModel)
        {
            // The view model's command carries its enabled state (bound to IsEnabled).
            var command = new Command { DelegatedCommand = menuItemViewModel.Command };
            // Text is set on the command here and also bound on the item below, so later text
            // changes still reach the menu.
            command.MenuText = menuItemViewModel.Text;
            command.Shortcut = menuItemViewModel.ShortcutKey;

            var menuItem = new ActionMenuItem(command);
            menuItem.Bind(
                /* target */ x => x.Text,
                /* source */ menuItemViewModel,
                /* sourceProperty */ vm => vm.Text);

            menuItem.Bind(
                /* target */ x => x.Visible,
                /* source */ menuItemViewModel,
                /* sourceProperty */ vm => vm.IsVisible);

            // Only the concrete MenuItemViewModel supplies an icon and mouse enter and leave
            // callbacks; other implementations get neither.
            if (menuItemViewModel is MenuItemViewModel viewModel)
            {
                if (viewModel.Icon != null)
                {
                    menuItem.Image = viewModel.Icon;
                }
            }

            if (menuItemViewModel is MenuItemViewModel menuItemVM)
            {
                menuItem.MouseEnter += (sender, args) => menuItemVM.OnMouseEnter(sender, args);
                menuItem.MouseLeave += (sender, args) => menuItemVM.OnMouseLeave(sender, args);
            }

            // Children are built now only if present; a null or empty child list gives a plain
            // action item.
            if (menuItemViewModel.MenuItems != null && menuItemViewModel.MenuItems.Any())
            {
                CreateChildMenuItem(menuItemViewModel, menuItem);
            }

            // Registered for every button item, even one without children, so children added later
            // still appear once a change is reported.
            menuItemViewModel.RegisterMenuItemsChangedHandler(() => OnChildMenuItemsChanged(menuItemViewModel, menuItem));
            return menuItem;
        }

        private static void OnChildMenuItemsChanged(IMenuItemViewModel menuItemViewModel, ISubmenu menuItemControl)
        {
            // The whole submenu is cleared and rebuilt from the view model, so controls created
            // earlier are discarded rather than updated.
            menuItemControl.Items.Clear();
            CreateChildMenuItem(menuItemViewModel, menuItemControl);
        }
    }
}
