/*
 * Menu item that is on only while a project is open. It flips IsEnabled on the project manager's
 * open and close events, and it can wrap either a command with an optional parameter or a plain
 * action.
 */
using System;
using System.Windows.Input;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Core.View.Menus
{
    public class ProjectEnabledMenuItemViewModel : MenuItemViewModel
    {
        public ProjectEnabledMenuItemViewModel(
            IProjectManager projectManager,
            TopLevelMenu menu,
            int position,
            LocalizableString text,
            ICommand command,
            object commandParameter = null,
            Keys shortcutKey = Keys.None,
            bool separatorBefore = false,
            bool separatorAfter = false)
            : base(menu, position, text, command, commandParameter, false, shortcutKey, separatorBefore, separatorAfter)
        {
            // Only the two events change IsEnabled here, so a project already open when the item
            // is built does not enable it until the next ProjectOpened.
            OverwriteEnabledState(projectManager);
        }

        public ProjectEnabledMenuItemViewModel(
            IProjectManager projectManager,
            TopLevelMenu menu,
            int position,
            LocalizableString text,
            Action action,
            Keys shortcutKey = Keys.None,
            bool separatorBefore = false,
            bool separatorAfter = false)
            : base(menu, position, text, action, canExecute: false, shortcutKey, separatorBefore, separatorAfter)
        {
            OverwriteEnabledState(projectManager);
        }

        [UsedImplicitly]
        public string ShortcutKeyText => ShortcutKey != Keys.None ? ShortcutKey.ToShortcutString("+") : "";

        private void OverwriteEnabledState(IProjectManager projectManager)
        {
            projectManager.ProjectOpened += (IProject s, bool e) => { IsEnabled = true; };
            projectManager.ProjectClosed += (IProject s, bool e) => { IsEnabled = false; };
        }
    }
}
