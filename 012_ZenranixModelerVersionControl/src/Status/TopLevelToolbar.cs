/*
 * Builds the project-level status toolbar: a Tasks menu, Update and Commit buttons, and a History
 * button, grouped by separators. The Tasks menu is created empty, and its items are replaced on
 * every selection change with the commands revStatusCommandsRetriever offers for the selected
 * items. The buttons act on whichever project projectManager holds at the moment of the click.
 */
using System.Collections.Generic;
using Eto.Forms;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class TopLevelToolbar : VersionControlToolbar
    {
        private readonly IProjectManager projectManager;
        private readonly ISprintrConnector sprintrConnector;
        private readonly IUpdaterUI updaterUI;
        private readonly IRevCommitter revCommitter;
        private readonly IVersionControlForms versionControlForms;
        private readonly IRevStatusCommandsRetriever revStatusCommandsRetriever;
        private MenuViewModel tasksMenu;

        public TopLevelToolbar(RelayCommand backCommand, RelayCommand goToCommand, IProjectManager projectManager, ISprintrConnector sprintrConnector, IUpdaterUI updaterUI, IRevCommitter revCommitter, IVersionControlForms versionControlForms, IRevStatusCommandsRetriever revStatusCommandsRetriever)
            : base(backCommand, goToCommand)
        {
            this.projectManager = projectManager;
            this.sprintrConnector = sprintrConnector;
            this.updaterUI = updaterUI;
            this.versionControlForms = versionControlForms;
            this.revStatusCommandsRetriever = revStatusCommandsRetriever;
            this.revCommitter = revCommitter;

            // Sets tasksMenu, which OnSelectionChanged uses; the button handlers read the services
            // only when clicked.
            CollectControls();
        }

        private void CollectControls()
        {
            AddSeparatorIfNecessary();
            tasksMenu = AddMenu(null, "Tasks", new MenuItemModel[] {}, "");
            AddSeparatorIfNecessary();

            AddButton(EtoIcons.RevUpdate, OnUpdateClick, "Update", "Retrieve the latest changes from the repository");
            AddButton(EtoIcons.RevCommit, OnCommitClick, "Commit", "Send my changes to the repository");

            AddSeparatorIfNecessary();
            AddButton(EtoIcons.History, OnHistoryClick, "History");
        }

        public override void OnSelectionChanged(IList<ProjectStatusItem> selectedItems)
        {
            // Replaces the whole menu each time, so items from an earlier selection do not remain.
            IList<MenuItemModel> menuItems = revStatusCommandsRetriever.GetCommands(selectedItems);
            tasksMenu.MenuItems = menuItems;
        }

        private void OnUpdateClick()
        {
            // Update and Commit both read the project at click time and tag the operation with
            // RevOperationSource.Impact.
            updaterUI.Update(projectManager.Project, RevOperationSource.Impact);
        }

        private void OnCommitClick()
        {
            revCommitter.Commit(projectManager.Project, "", RevOperationSource.Impact);
        }

        private void OnHistoryClick()
        {
            // With no open project, the null-conditional access yields a null FilePath, which is
            // passed on as null.
            var isSprintrProject = sprintrConnector.IsSprintrProject(projectManager.Project?.FilePath);
            versionControlForms.ShowHistoryForm(isSprintrProject);
        }
    }
}
