/*
 * Project check that adds a single error when any GridNewButton is persistent. It attaches two
 * tasks to that error. One searches for persistent new buttons through the injected find dialog
 * manager. The other asks for confirmation and then, inside one global transaction, clears
 * IsPersistent on every persistent new button and raises a structure change.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Projects.Checks;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.NewButtons
{
    /// <summary>
    /// A service of the project check registry, so the project checker picks it up without being registered anywhere.
    /// </summary>
    [Service]
    internal class PersistentNewButtonCheck: IProjectCheck
    {
        /// <summary>
        /// Supplied through the constructor and used only when the user picks the "Find persistent
        /// new buttons" task.
        /// </summary>
        private readonly IFindAdvancedDialogManager findAdvancedDialogManager;

        public PersistentNewButtonCheck(IFindAdvancedDialogManager findAdvancedDialogManager)
        {
            this.findAdvancedDialogManager = findAdvancedDialogManager;
        }

        public int Weight
        {
            // A weight of 0: checked before the heavier checks.
            get { return 0; }
        }

        public void Check(IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
        {
            // One error is reported however many buttons are persistent; five persistent buttons
            // still give a single error.
            if (project.GetAllStorageObjects<GridNewButton>().Any(b => b.IsPersistent))
            {
                IProblem problem = problems.LegacyAddError("Persistent 'New' buttons are not supported anymore. Right-click this message to find all persistent 'New' buttons and to fix this error.");

                // The task delegates capture project and run only when the user chooses them from
                // the error, not during the check.
                problem.AddTasks(registry =>
                {
                    registry.RegisterAction("Find persistent new buttons", Result.Success<Action>(delegate { findAdvancedDialogManager.PerformSearch(new FindPersistentNewButtons(project)); }));
                    registry.RegisterAction("Convert all persistent new buttons...", Result.Success<Action>(delegate { AskConvertPersistentNewButtons(project); }));
                });
            }
        }

        public void OnProjectClosed()
        {
        }

        private static void AskConvertPersistentNewButtons(IProject project)
        {
            bool confirmation = Dialogs.AskConfirmation(
                "This will convert all persistent 'New' buttons to 'New' buttons that do not commit the object to the database. In rare cases - where you inspect the database between pressing the 'New' button and commit and expect the object to already be there - this may change the behavior of your application. Do you want to continue?");

            // Declining the dialog leaves every button unchanged.
            if (confirmation)
            {
                ConvertPersistentNewButtons(project);
            }
        }

        private static void ConvertPersistentNewButtons(IProject project)
        {
            // All IsPersistent changes and the structure-changed notification run inside one
            // transaction named "convert persistent new buttons".
            ModelerCore.GlobalTransactionManager.Do("convert persistent new buttons", () =>
            {
                foreach (var newButton in project.GetAllStorageObjects<GridNewButton>().Where(b => b.IsPersistent))
                {
                    newButton.IsPersistent = false;
                }

                // The notification is raised once, after all buttons have been changed.
                project.RaiseStructureChanged();
            });
        }
    }
}
