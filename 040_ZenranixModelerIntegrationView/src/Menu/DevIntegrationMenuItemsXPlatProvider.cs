/*
 * Describes the developer "Integration" submenu as view models for the cross-platform menu.
 * GetMenuItems returns one parent item with two child items, each bound to an action on the shared
 * developer integration menu provider.
 */
using System;
using System.Collections.Generic;
using Eto.Forms;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.View.Menus;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View.Menu
{
    [Service()]
    public class DevIntegrationMenuItemsXPlatProvider : IMenuItemsProvider
    {
        private readonly IDevIntegrationMenuProvider devIntegrationMenuProvider;

        public DevIntegrationMenuItemsXPlatProvider(IDevIntegrationMenuProvider devIntegrationMenuProvider)
        {
            this.devIntegrationMenuProvider = devIntegrationMenuProvider;
        }

        public IEnumerable<IMenuItemViewModel> GetMenuItems()
        {
            // The parent item only opens its children, so its own action is a no-op. The children
            // are ordered 1 and 2 under the Dev top-level menu.
            yield return BuildMenu("Integration", () => { }, new[]
                {
                    new MenuItemViewModel(TopLevelMenu.Dev, 1,
                        "Show web services documentation page", devIntegrationMenuProvider.OpenWebServicesDocumentation),
                    new MenuItemViewModel(TopLevelMenu.Dev, 2,
                        "DataHubServiceDropDown with UIFramework", devIntegrationMenuProvider.OpenDataHubServiceDropDown)
                }
            );
        }

        internal static MenuItemViewModel BuildMenu(string text, Action action, IEnumerable<MenuItemViewModel> childMenuItems)
        {
            // Puts every menu built here under the Dev menu at order 2, whatever text or children
            // are passed in.
            return new MenuItemViewModel(TopLevelMenu.Dev, 2, text, action, childMenuItems);
        }
    }
}
