/*
 * Platform-specific helpers used by EditMenuItemsProvider: one moves a GotFocus subscription from
 * one tabbed editor to another, and the other toggles the visibility of a list of menu items. Both
 * methods return without doing anything on Windows.
 */
using System;
using System.Runtime.InteropServices;
using Eto.Forms;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.EditActions;
using TabbedEditor = Zenranix.Modeler.Core.View.TabbedEditors.TabbedEditor;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.Menus;

namespace Zenranix.Modeler.Core.View.Menus
{
    public static class EditMenuItemsProviderHelper
    {
        public static void SubscribeTabbedEditorFocusEvents(
            IEditActionHandler? oldEditActionHandler,
            IEditActionHandler? newEditActionHandler,
            EventHandler<EventArgs> onTabbedEditorGotFocused)
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                return;
            }

            // Only the concrete TabbedEditor type is handled; other handlers are ignored.
            if (oldEditActionHandler is TabbedEditor oldEditActionHandlerWithFocus)
            {
                oldEditActionHandlerWithFocus.GotFocus -= onTabbedEditorGotFocused;
            }

            if (newEditActionHandler is TabbedEditor newEditActionHandlerWithFocus)
            {
                newEditActionHandlerWithFocus.GotFocus += onTabbedEditorGotFocused;
                // An editor that already has focus would not raise GotFocus for it, so the
                // callback is invoked directly.
                if (newEditActionHandlerWithFocus.HasFocus)
                {
                    onTabbedEditorGotFocused.Invoke(newEditActionHandlerWithFocus, EventArgs.Empty);
                }
            }
        }

        public static void ShowOrHideItems(bool shouldShow, List<MenuItemViewModel> menuItemViewModels)
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                return;
            }

            // The first item stands for the whole list, so all items are assumed to share one
            // visibility. An empty list leaves nothing to change.
            MenuItemViewModel? firstMenuItemViewModel = menuItemViewModels.FirstOrDefault();
            if (firstMenuItemViewModel != null && firstMenuItemViewModel.IsVisible == shouldShow)
            {
                // Visibility already set correctly, no need to update
                return;
            }

            menuItemViewModels.ForEach(vm => { vm.IsVisible = shouldShow; });
        }
    }
}
