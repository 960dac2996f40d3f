/*
 * Builds an Eto menu bar from a main-menu view model tree and keeps it in step with that tree.
 * Each view-model item becomes a separator, check, submenu or action item, and its text,
 * visibility, icon and shortcut are bound to the view model. Change handlers registered on the
 * view models rebuild either the whole bar or one menu's children. A rebuild reuses earlier
 * MenuItems by matching their DataContext to the view model. On platforms other than Windows, the
 * application, quit and about items are filled in as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using JetBrains.Annotations;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Menus
{
    public class MainMenu : MenuBar
    {
        [NotNull] private readonly IMainMenuViewModel mainMenuViewModel;
        /// <summary>
        /// Remembers the items this class put into ApplicationItems on the last build, so the next
        /// build can take exactly those out again; starts empty.
        /// </summary>
        private List<MenuItem> applicationItems = new();

        public MainMenu([NotNull]  IMainMenuViewModel mainMenuViewModel)
        {
            this.mainMenuViewModel = mainMenuViewModel;
            // Every change to the top-level list rebuilds the bar through OnTopLevelMenusChanged.
            mainMenuViewModel.TopLevelMenusChanged += (_, _) => OnTopLevelMenusChanged();
            BuildMenus();
        }

        public event Action? ContentsChanged;

        /// <summary>
        /// Only appends to Items and never clears them, so a caller that rebuilds must empty Items
        /// first; the constructor calls it while the bar is still empty.
        /// </summary>
        private void BuildMenus(IDictionary<ITopLevelMenuViewModel, MenuItem>? existingMenus = null)
        {
            foreach (ITopLevelMenuViewModel topLevelViewModel in mainMenuViewModel.TopLevelMenus)
            {
                // A view model found in the map keeps its earlier MenuItem, so CreateTopLevelMenu
                // does not run again and register a second change handler for it.
                MenuItem? oldMenu = existingMenus?.GetOrDefault(topLevelViewModel);
                MenuItem menu = oldMenu ?? CreateTopLevelMenu(topLevelViewModel);
                Items.Add(menu);
            }

            if (!OperatingSystem.IsWindows())
            {
                // The items added on an earlier rebuild are taken out first, so they are not
                // repeated; what the platform put in the application menu stays.
                applicationItems.ForEach(item => ApplicationItems.Remove(item));
                applicationItems = CreateChildMenuItems(mainMenuViewModel.ApplicationMenuItems).ToList();
                ApplicationItems.AddRange(applicationItems);
                // Quit and About are recreated on every build, so OnMenuItemsChanged compares
                // against whatever instances are current when it runs.
                QuitItem = mainMenuViewModel.QuitMenuItem == null
                    ? null
                    : CreateMenuItem(mainMenuViewModel.QuitMenuItem);
                AboutItem = mainMenuViewModel.AboutMenuItem == null
                    ? null
                    : CreateMenuItem(mainMenuViewModel.AboutMenuItem);
            }
        }

        private ButtonMenuItem CreateTopLevelMenu(ITopLevelMenuViewModel topLevelMenuViewModel)
        {
            var topLevelMenu = new ButtonMenuItem
            {
                Text = topLevelMenuViewModel.Text,
                DataContext = topLevelMenuViewModel
            };
            // Text is set in the initializer and also bound, so it follows later changes to the
            // view model.
            topLevelMenu.Bind(item => item.Enabled, topLevelMenuViewModel, vm => vm.IsEnabled);
            topLevelMenu.Bind(item => item.Text, topLevelMenuViewModel, vm => vm.Text);
            topLevelMenu.Items.AddRange(CreateChildMenuItems(topLevelMenuViewModel));
            
            // When this menu's child list changes, only its own items are rebuilt, not the whole
            // bar.
            topLevelMenuViewModel.RegisterMenuItemsChangedHandler(() => OnMenuItemsChanged(topLevelMenuViewModel, topLevelMenu));
            
            return topLevelMenu;
        }

        private MenuItem CreateMenuItem(IMenuItemViewModel menuItemViewModel)
        {
            // Separator and check view models are matched first; of the rest, one with children
            // becomes a SubMenuItem and one without becomes an ActionMenuItem.
            return menuItemViewModel switch
            {
                SeparatorMenuItemViewModel separator => CreateSeparatorMenuItem(separator),
                CheckMenuItemViewModel check => CreateCheckMenuItem(check),
                _ when menuItemViewModel.MenuItems.Any() => CreateSubMenuItem(menuItemViewModel),
                _ => CreateActionMenuItem(menuItemViewModel)
            };
        }


        private IEnumerable<MenuItem> CreateChildMenuItems(
            IMenuItemContainerViewModel menuItemViewModel,
            IDictionary<IMenuItemViewModel, MenuItem>? existingMenuItems = null)
        {
            // A null MenuItems list yields no items rather than failing.
            return menuItemViewModel.MenuItems != null
                ? CreateChildMenuItems(menuItemViewModel.MenuItems.ToList(), existingMenuItems)
                : Enumerable.Empty<MenuItem>();
        }

        /// <summary>
        /// Adds separators around items that ask for them, but never as the first entry and never
        /// two in a row. Example: A (SeparatorBefore), B (SeparatorAfter), C gives A, B, separator,
        /// C. A gets no separator because the list is still empty. A SeparatorAfter on the last
        /// item adds nothing.
        /// </summary>
        private IEnumerable<MenuItem> CreateChildMenuItems(
            IEnumerable<IMenuItemViewModel> childViewModels,
            IDictionary<IMenuItemViewModel, MenuItem>? existingMenuItems = null)
        {
            List<IMenuItemViewModel> items = childViewModels.ToList();
            
            var menuItems = new List<MenuItem>();
            for (var i = 0; i < items.Count; i++)
            {
                IMenuItemViewModel childViewModel = items[i];
                if (childViewModel.SeparatorBefore && menuItems.Count != 0 && menuItems.Last() is not SeparatorMenuItem)
                {
                    // The separator is built from this child's view model, so it shows and hides
                    // together with that child.
                    menuItems.Add(CreateSeparatorMenuItem(childViewModel));
                }

                MenuItem? existingMenuItem = existingMenuItems?.GetOrDefault(childViewModel);
                MenuItem menuItem = existingMenuItem ?? CreateMenuItem(childViewModel);
                // DataContext is set on reused items too, because the rebuild handlers find the
                // old item for each view model by comparing DataContext.
                menuItem.DataContext = childViewModel;
                menuItems.Add(menuItem);
                
                // No separator is added when the next view model is itself a separator, which
                // would show two in a row.
                if (childViewModel.SeparatorAfter &&
                    items.Count > i + 1 &&
                    (items[i + 1] is not SeparatorMenuItemViewModel))
                {
                    menuItems.Add(CreateSeparatorMenuItem(childViewModel));
                }
            }

            return menuItems;
        }

        /// <summary>
        /// Action items get their command from GetMenuItemCommand. Mouse enter and leave are
        /// forwarded only for the concrete MenuItemViewModel type. Children and a change handler
        /// are still wired, so items added to the view model later appear inside this item.
        /// </summary>
        private MenuItem CreateActionMenuItem(IMenuItemViewModel menuItemViewModel)
        {
            Command command = GetMenuItemCommand(menuItemViewModel);
            var menuItem = new ActionMenuItem(command);
            BindButtonMenuItemViewModel(menuItemViewModel, menuItem);
            if (menuItemViewModel is MenuItemViewModel actionMenuViewModel)
            {
                menuItem.MouseEnter += actionMenuViewModel.OnMouseEnter;
                menuItem.MouseLeave += actionMenuViewModel.OnMouseLeave;
            }
            
            menuItem.Items.AddRange(CreateChildMenuItems(menuItemViewModel));
            
            menuItemViewModel.RegisterMenuItemsChangedHandler(() => OnMenuItemsChanged(menuItemViewModel, menuItem));
            
            return menuItem;
        }

        private MenuItem CreateSubMenuItem(IMenuItemViewModel menuItemViewModel)
        {
            var menuItem = new SubMenuItem();
            BindButtonMenuItemViewModel(menuItemViewModel, menuItem);
            
            menuItem.Items.AddRange(CreateChildMenuItems(menuItemViewModel));
            
            menuItemViewModel.RegisterMenuItemsChangedHandler(() => OnMenuItemsChanged(menuItemViewModel, menuItem));
            
            return menuItem;
        }

        /// <summary>
        /// Takes a map from each current child view model to the item whose DataContext matches it,
        /// or null if it has none. It then empties the submenu and rebuilds it, reusing the mapped
        /// items. A view model listed twice makes ToDictionary throw.
        /// </summary>
        private void OnMenuItemsChanged(
            IMenuItemContainerViewModel subMenuViewModel,
            ISubmenu submenu)
        {
            Dictionary<IMenuItemViewModel, MenuItem> oldMenus =
                subMenuViewModel.MenuItems.ToDictionary(
                    x => x,
                    x => submenu.Items.FirstOrDefault(y => y.DataContext == x)!);
            
            // Quit and About are not part of the view model's MenuItems, so whether they were here
            // is recorded before clearing and they are appended again afterwards.
            bool containsQuit = submenu.Items.Contains(QuitItem);
            bool containsAbout = submenu.Items.Contains(AboutItem);
            
            // Items are removed one at a time from the end, so earlier indexes stay valid while
            // the loop runs.
            for (int i = submenu.Items.Count - 1; i >= 0; i--)
            {
                submenu.Items.RemoveAt(i);
            }
            submenu.Items.AddRange(CreateChildMenuItems(subMenuViewModel, oldMenus));

            if (containsQuit)
            {
                // Each re-added Quit or About item gets a separator with order 999 placed before
                // it.
                submenu.Items.AddSeparator(999);
                submenu.Items.Add(QuitItem);
            }

            if (containsAbout)
            {
                submenu.Items.AddSeparator(999);
                submenu.Items.Add(AboutItem);
            } 

            // Raised only after a submenu rebuild; a rebuild of the top-level list does not raise
            // it.
            ContentsChanged?.Invoke();
        }

        private void OnTopLevelMenusChanged()
        {
            // The map has to be taken before Items.Clear, because the lookup reads the items that
            // are about to be removed.
            Dictionary<ITopLevelMenuViewModel, MenuItem> oldMenus =
                mainMenuViewModel.TopLevelMenus.ToDictionary(
                    x => x,
                    x => Items.FirstOrDefault(y => y.DataContext == x)!);

            Items.Clear();
            
            // We keep already built MenuItems in this menu rebuild instead of rebuilding everything from scratch.
            //
            // Keeping the menu item itself should be enough for us (and it doesn't require us to register handlers to the menu
            // to track changes)
            BuildMenus(oldMenus);
        }

        [NotNull]
        private static MenuItem CreateSeparatorMenuItem([NotNull] IMenuItemViewModel menuItemViewModel)
        {
            var separator = new SeparatorMenuItem();
            // The one-way binding makes the separator hide whenever its view model's IsVisible is
            // false.
            separator.Bind(x => x.Visible, menuItemViewModel, vm => vm.IsVisible, DualBindingMode.OneWay);
            return separator;
        }

        [NotNull]
        private static MenuItem CreateCheckMenuItem([NotNull] CheckMenuItemViewModel checkMenuItemViewModel)
        {
            // The command runs CheckAction; enabled state, tag and checked state flow one way from
            // the view model to both the command and the menu item.
            var item = new CheckCommand(
                (s, e) => checkMenuItemViewModel.CheckAction(s, e))
            {
                MenuText = checkMenuItemViewModel.Text,
                Shortcut = checkMenuItemViewModel.ShortcutKey
            };

            // One way bindings needed to ensure real state is in model + VM
            item.Bind(item => item.Enabled, checkMenuItemViewModel, vm => vm.IsEnabled, DualBindingMode.OneWay);
            item.Bind(item => item.Tag, checkMenuItemViewModel, vm => vm.Tag, DualBindingMode.OneWay);
            item.Bind(item => item.Checked, checkMenuItemViewModel, vm => vm.IsChecked, DualBindingMode.OneWay);

            var checkMenuItem = new CheckMenuItem(item);

            checkMenuItem.Bind(x => x.Text, checkMenuItemViewModel, vm => vm.Text.ToString(),
                DualBindingMode.OneWay);
            checkMenuItem.Bind(x => x.Visible, checkMenuItemViewModel, vm => vm.IsVisible,
                DualBindingMode.OneWay);
            checkMenuItem.Bind(x => x.Checked, checkMenuItemViewModel, vm => vm.IsChecked,
                DualBindingMode.OneWay);
            checkMenuItem.Bind(x => x.Tag, checkMenuItemViewModel, vm => vm.Tag, DualBindingMode.OneWay);

            // Checked only when the item is created, so an action assigned later is never
            // subscribed.
            if (checkMenuItemViewModel.CheckedChangedAction != null)
            {
                checkMenuItem.CheckedChanged +=
                    (sender, args) => checkMenuItemViewModel.CheckedChangedAction.Invoke(sender, args);
            }

            return checkMenuItem;
        }

        [NotNull]
        private Command GetMenuItemCommand([NotNull] IMenuItemViewModel menuItemViewModel)
        {
            Command command;
            if (!string.IsNullOrEmpty(menuItemViewModel.SystemCommandKey))
            {
                // A key that matches no system command ID gives an empty lookup group, and First
                // then throws. A match overwrites the view model's text and shortcut with the
                // command's localized text and shortcut.
                command = SystemCommands.ToLookup(c => c.ID)[menuItemViewModel.SystemCommandKey].First();
                menuItemViewModel.LocalizableText = Localizations.I18n(command.MenuText);
                menuItemViewModel.ShortcutKey = command.Shortcut;
            }
            else
            {
                // A non-system item gets a new Command that delegates to the view model's command
                // and takes its text and shortcut.
                command = new Command
                {
                    DelegatedCommand = menuItemViewModel.Command
                };
            }

            if (string.IsNullOrEmpty(menuItemViewModel.SystemCommandKey))
            {
                command.MenuText = menuItemViewModel.Text;
                command.Shortcut = menuItemViewModel.ShortcutKey;
            }

            return command;
        }

        /// <summary>
        /// Sets DataContext so rebuilds can find this item again; the bindings use the default
        /// mode.
        /// </summary>
        private static void BindButtonMenuItemViewModel(IMenuItemViewModel menuItemViewModel, ButtonMenuItem menuItem)
        {
            menuItem.DataContext = menuItemViewModel;
            menuItem.Bind(item => item.Text, menuItemViewModel, vm => vm.Text);
            menuItem.Bind(item => item.Visible, menuItemViewModel, vm => vm.IsVisible);
            menuItem.Bind(item => item.Image, menuItemViewModel, vm => vm.Icon);
            menuItem.Bind(item => item.Shortcut, menuItemViewModel, vm => vm.ShortcutKey);
        }
    }
}
