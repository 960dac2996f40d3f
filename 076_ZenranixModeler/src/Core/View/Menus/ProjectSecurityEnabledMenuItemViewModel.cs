/*
 * Menu item that is on only while the open project's security level is CheckEverything. It follows
 * later level changes of that project and turns off when the project closes.
 */
using System;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Core.View.Menus
{
    public class ProjectSecurityEnabledMenuItemViewModel : MenuItemViewModel
    {
        public ProjectSecurityEnabledMenuItemViewModel(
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
            // On each open, the item takes the current level at once and then subscribes to that
            // project's level changes, so switching the level while the project is open updates
            // it.
            projectManager.ProjectOpened += (project, _) =>
            {
                UpdateEnabledState(project.Security.SecurityLevel);
                project.Security.CheckSecurityLevelChanged += UpdateEnabledState;
            };
            // Closing disables the item whatever the level was.
            projectManager.ProjectClosed += (_, _) => { IsEnabled = false; };
        }

        private void UpdateEnabledState(SecurityLevel securityLevel)
        {
            // Any level other than CheckEverything disables the item.
            IsEnabled = securityLevel == SecurityLevel.CheckEverything;
        }
    }
}
