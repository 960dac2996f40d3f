/*
 * Supplies the Dev top-level menu as one 'Model' entry whose three children, at positions 1 to 3,
 * forward to the injected provider's show-elements, save-metamodel and find-by-ID actions.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.UIFramework;
using static Zenranix.Modeler.Controls.Menus.TopLevelMenu;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Menus.DevMenu
{
    [Service]
    public class DevModelMenuItemsProvider : IMenuItemsProvider
    {
        private readonly IDevModelMenuProvider devModelMenuProvider;

        public DevModelMenuItemsProvider(IDevModelMenuProvider devModelMenuProvider)
        {
            this.devModelMenuProvider = devModelMenuProvider;
        }

        /// <summary>
        /// Yields a single item, and the parent's empty action means choosing 'Model' itself does
        /// nothing; only its children act.
        /// </summary>
        public IEnumerable<IMenuItemViewModel> GetMenuItems()
        {
            yield return CreateTopLevelMenuItem(
                "Model",
                () => { },
                new[]
                {
                    new MenuItemViewModel(Dev, 1, "Show elements in model", devModelMenuProvider.ShowElementsInModel),
                    new MenuItemViewModel(Dev, 2, "Save metamodel in JSON", devModelMenuProvider.SaveMetaModelInJson),
                    new MenuItemViewModel(Dev, 3, "Find element by ID", devModelMenuProvider.FindElementById)
                }
            );
        }

        /// <summary>
        /// Every item built here goes to the Dev menu at position 1, whatever its text.
        /// </summary>
        internal static MenuItemViewModel CreateTopLevelMenuItem(string text, Action action, IEnumerable<MenuItemViewModel> childMenuItems)
        {
            return new MenuItemViewModel(Dev, 1, text, action, childMenuItems);
        }
    }
}
