using System.Collections.Generic;
using Eto.Forms;
using Zenranix.Modeler.Controls.Menus;

namespace Zenranix.Modeler.Core.View.Menus
{
    /// <summary>
    /// A menu item that is enabled only while a project is open.
    /// </summary>
    public class ProjectEnabledMenuItemViewModel : MenuItemViewModel
    {
        public ProjectEnabledMenuItemViewModel(
            IProjectManager projectManager,
            TopLevelMenu menu,
            int position,
            string text,
            System.Action action,
            Keys shortcutKey = Keys.None,
            bool separatorBefore = false,
            bool separatorAfter = false)
            : base(menu, position, text, action, false, shortcutKey, separatorBefore, separatorAfter)
        {
            OverwriteEnabledState(projectManager);
        }

        public ProjectEnabledMenuItemViewModel(
            IProjectManager projectManager,
            TopLevelMenu menu,
            int position,
            string text,
            System.Action action,
            IEnumerable<IMenuItemViewModel> childMenuItems,
            Keys shortcutKey = Keys.None)
            : base(menu, position, text, action, childMenuItems, false, shortcutKey)
        {
            OverwriteEnabledState(projectManager);
        }

        public ProjectEnabledMenuItemViewModel(
            IProjectManager projectManager,
            TopLevelMenu menu,
            int position,
            string text,
            System.Windows.Input.ICommand command,
            object commandParameter = null,
            Keys shortcutKey = Keys.None,
            bool separatorBefore = false,
            bool separatorAfter = false)
            : base(menu, position, text, command, commandParameter, false, shortcutKey, separatorBefore, separatorAfter)
        {
            OverwriteEnabledState(projectManager);
        }

        /// <summary>
        /// The state starts from whether a project is open; then open and close events change it.
        /// The handlers are never unsubscribed, so the project manager keeps this item alive.
        /// </summary>
        private void OverwriteEnabledState(IProjectManager projectManager)
        {
            IsEnabled = projectManager.Project != null;
            projectManager.ProjectOpened += (s, e) => IsEnabled = true;
            projectManager.ProjectClosed += (s, e) => IsEnabled = false;
        }
    }
}
