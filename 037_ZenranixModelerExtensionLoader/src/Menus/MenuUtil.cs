/*
 * Merges the menus that extensions describe into the modeler's main menu. AddMenus takes one
 * extension's items. Root items become top-level menus, and a root is reused when an earlier call
 * on this instance already added one with the same text, ignoring case and '&'. Children become
 * host view models through the recursive CreateMenuItemViewModels, and Tools items are appended
 * straight into the host's existing Tools menu. Each host item runs its action through CatchErrors
 * and follows later Text and IsEnabled changes on the extension's item.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.View.Menus;
using Zenranix.Modeler.Extension.Interactive.Menu;
using MenuItemViewModel = Zenranix.Modeler.Extension.Interactive.Menu.MenuItemViewModel;

namespace Zenranix.Modeler.Extension.Loader.Menus
{
    internal class MenuUtil
    {
        private readonly IMenuItemViewModel toolsMenuItemViewModel;
        private readonly IMainMenuViewModel mainMenuViewModel;

        /// <summary>
        /// Maps the roots registered so far to their generated menu ids. Lookups compare menu text
        /// rather than keys, so the map spans every extension added through this instance.
        /// </summary>
        private IDictionary<MenuItemViewModel, string> TopLevelMenuItems { get; } = new Dictionary<MenuItemViewModel, string>();
        
        public MenuUtil(IMainMenuViewModel mainMenuViewModel, IEnumerable<IMenuItemsProvider> menuItemsProviders)
        {
            this.mainMenuViewModel = mainMenuViewModel;
            // Null when no provider has a Tools menu: the extensions' Tools items are then left out (the null check below).
            toolsMenuItemViewModel = menuItemsProviders.SelectMany(p => p.GetMenuItems()).FirstOrDefault(c => EqualsMenuText(c.Text, "Tools"));
        }

        /// <summary>
        /// Method to compare 2 strings. Sometimes the result of method text contains a shortcut char: & - in those cases it may not
        /// be equal to the defined Text of a menu item. To sovle it: remove the Shortcut char -> ignore Shortcut. E.g: App&Store == AppStore
        /// </summary>
        private static bool EqualsMenuText(string text1, string text2)
        {
            // Both sides lose every '&' and are compared case-insensitively. For example, "&Tools"
            // against "tools" becomes "Tools" against "tools" and returns true, and a null on
            // either side returns false.
            return text1 != null && text2 != null && text1.Replace("&", "").Equals(text2.Replace("&", ""), System.StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// Adds the menus of an extension to the main menu.
        /// </summary>
        public IEnumerable<(string, string, int)> AddMenus(ExtensionMenuBase extension)
        {
            // Only roots that were not registered before are returned, each as (menu id, text,
            // position). An extension that creates no items gets an empty list.
            var newTopLevelMenus = new List<(string, string, int)>();
            var menuItems = extension.CreateMenus().ToArray();
            if (menuItems.Any() == false)
            {
                return newTopLevelMenus;
            }

            var topLevelMenuItems = menuItems.Where(i => i.MenuItemType == MenuItemType.Root).ToArray();

            // Iterate the existing top level menu items.
            topLevelMenuItems.ForEach(item =>
            {
                // Check if it has been previously registered
                var existingMenuId = TopLevelMenuItems.Where(i => EqualsMenuText(i.Key.Text, item.Text)).Select(i => i.Value).FirstOrDefault();
                // A second root with the same text, even from the same extension, finds the id
                // added moments before and merges into that menu. For example, roots "Data" and
                // "&data" produce one new menu.
                if (existingMenuId == null)
                {
                    // Register the new menu-item with the main menu.
                    var menuId = System.Guid.NewGuid().ToString();
                    newTopLevelMenus.Add((menuId, item.Text, item.Position));

                    // Keep the pairs of our own item to menuId here.
                    TopLevelMenuItems.Add(item, menuId);
                    // The new GUID string becomes the menu id for every descendant of this root.
                    var viewModels = CreateMenuItemViewModels(extension, menuId, item.ChildItems);
                    mainMenuViewModel.RegisterMenuItemViewModels(viewModels);
                }
                else
                {
                    var viewModels = CreateMenuItemViewModels(extension, existingMenuId, item.ChildItems);
                    mainMenuViewModel.RegisterMenuItemViewModels(viewModels);
                }
            });

            // Iterate the other top level menu items.
            menuItems.Except(topLevelMenuItems).ForEach(item =>
            {
                // Non-root items get no menu id. A Child item here throws ArgumentException out of
                // AddMenus, a Tools item goes into the Tools menu, and the returned list is
                // discarded.
                CreateMenuItemViewModels(extension, null, new List<MenuItemViewModel> { item });
            });
            
            return newTopLevelMenus;
        }

        private IEnumerable<IMenuItemViewModel> CreateMenuItemViewModels(ExtensionMenuBase extension, string menuId, IEnumerable<MenuItemViewModel> menuItems)
        {
            var menuItemViewModels = new List<IMenuItemViewModel>();

            // Null children give an empty result. Only Child and Tools items are handled, and any
            // other type is skipped.
            menuItems?.ForEach(item =>
            {
                switch (item.MenuItemType)
                {
                    case MenuItemType.Child:
                        if (menuId == null)
                        {
                            throw new System.ArgumentException("menuId cannot be null for an existing child menu item.");
                        }

                        // Children are built recursively under the same menu id. The action is
                        // wrapped so that an exception shows a dialog in the interactive modeler
                        // instead of escaping the menu.
                        var newChildMenuItemViewModel = new Zenranix.Modeler.Controls.Menus.MenuItemViewModel(menuId, item.Position, item.Text, 
                            () => { ExtensionUtils.CatchErrors(item.Action, extension); }, 
                            CreateMenuItemViewModels(extension, menuId, item.ChildItems), item.IsEnabled, item.ShortcutKey);
                        // Keeps the host item in step with later changes to the extension's item.
                        item.PropertyChanged += (_, args) =>
                        {
                            MenuItemViewModel_OnPropertyChanged(item, newChildMenuItemViewModel, args.PropertyName);
                        };

                        menuItemViewModels.Add(newChildMenuItemViewModel);
                        break;
                    
                    // Add the item under the Tools menu
                    case MenuItemType.Tools:

                        // If no provider offered a Tools menu, Tools items are dropped without
                        // notice.
                        if (toolsMenuItemViewModel != null)
                        {
                            var newToolsMenuItemViewModel = new Zenranix.Modeler.Controls.Menus.MenuItemViewModel(toolsMenuItemViewModel.MenuId, item.Position, item.Text,
                                () => { ExtensionUtils.CatchErrors(item.Action, extension); },
                                CreateMenuItemViewModels(extension, toolsMenuItemViewModel.MenuId, item.ChildItems), item.IsEnabled, item.ShortcutKey);
                            item.PropertyChanged += (_, args) =>
                            {
                                MenuItemViewModel_OnPropertyChanged(item, newToolsMenuItemViewModel, args.PropertyName);
                            };

                            // MenuItems is rebuilt from a copy of the current list plus the new
                            // entries and then assigned back, instead of being changed in place.
                            var orderedMenuItemViewModels = toolsMenuItemViewModel.MenuItems.ToList();
                            if (item.UseSeparator)
                            {
                                // The separator takes the item's menu id and position and is added
                                // just before the item.
                                var separatorMenuItemViewModel = new SeparatorMenuItemViewModel(newToolsMenuItemViewModel.MenuId, item.Position);
                                orderedMenuItemViewModels.Add(separatorMenuItemViewModel);
                            }

                            orderedMenuItemViewModels.Add(newToolsMenuItemViewModel);
                            toolsMenuItemViewModel.MenuItems = orderedMenuItemViewModels;
                        }
                        break;
                }
            });
            // Only Child items end up in this list, sorted by Position, because Tools items were
            // already placed in the Tools menu.
            return menuItemViewModels.OrderBy(vm => vm.Position);
        }

        private void MenuItemViewModel_OnPropertyChanged(MenuItemViewModel menuItem, Zenranix.Modeler.Controls.Menus.MenuItemViewModel viewModel, string propertyName)
        {
            // Text is copied to LocalizableText and IsEnabled to IsEnabled, and any other property
            // name is ignored.
            switch (propertyName)
            {
                case nameof(MenuItemViewModel.Text):
                    viewModel.LocalizableText = menuItem.Text;
                    break;
                case nameof(MenuItemViewModel.IsEnabled):
                    viewModel.IsEnabled = menuItem.IsEnabled;
                    break;
                default:
                    return;
            }
        }
    }
}
