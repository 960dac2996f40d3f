/*
 * View model for anything that holds menu items: localizable text with a read-only Text, an
 * enabled flag and settable child items.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.Menus
{
    public interface IMenuItemContainerViewModel
    {
        LocalizableString LocalizableText { get; set; }
        string Text { get; }
        bool IsEnabled { get; set; }
        IEnumerable<IMenuItemViewModel> MenuItems { get; set; }

        /// <summary>
        /// Registers a parameterless callback for changes to MenuItems, since the contract declares
        /// no event for them.
        /// </summary>
        void RegisterMenuItemsChangedHandler(Action action);
    }
}
