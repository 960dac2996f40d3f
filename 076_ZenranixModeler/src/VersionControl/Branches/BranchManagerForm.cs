/*
 * Lets a signed-in user pick a Team Server project and list, create and delete its branch lines.
 * ShowDialog signs in, loads the project list if it is empty, works out the starting project from
 * the open project's revision location and fetches that project's branches before showing the
 * form. The project choice, the grid and the new and delete tools share the branches list and
 * sprintrProject. Picking another project through SetSprintrProject replaces the list via
 * RetrieveProjectInfo, while DeleteBranch and CreateBranch edit the same list in place once the
 * remote operation has finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Common;

namespace Zenranix.Modeler.VersionControl.Branches
{
    internal class BranchManagerForm : DefaultFormSpec
    {
        private ISprintrProject sprintrProject;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private List<Zenranix.Modeler.VersionControl.IRevLine> branches;

        /// <summary>
        /// Only ShowDialog creates the form; sprintrProject may be null, but guiThreadExecutor may
        /// not.
        /// </summary>
        private BranchManagerForm(ISprintrProject sprintrProject, [NotNull] IGuiThreadExecutor guiThreadExecutor)
        {
            if (guiThreadExecutor == null) throw new ArgumentNullException("guiThreadExecutor");
            this.sprintrProject = sprintrProject;
            this.guiThreadExecutor = guiThreadExecutor;
        }

        public static void ShowDialog(IProject project, ISignInManager signInManager)
        {
            // A declined or failed sign-in ends here without showing anything.
            if (!signInManager.SignIn()) return;
            // The project list is fetched only when none is cached, so the choice control has
            // entries to offer.
            if (!ModelerGui.Sprintr.Projects.Any()) ModelerGui.Sprintr.RefreshProjects(true);
            // With no project open, or an open project without a revision location, the dialog
            // opens with no project selected.
            var sprintrProject = project != null && project.RevLocation != null
                ? RevLocationUtil.GetSprintrProject(project.RevLocation)
                : null;
            var frm = new BranchManagerForm(sprintrProject, ModelerGui.Instance.GuiThreadExecutor);
            // Branches are fetched up front only when a project is known; otherwise they are
            // fetched once the user picks a project through SetSprintrProject.
            if (sprintrProject != null) frm.RetrieveProjectInfo();
            FormSpecUtil.ShowDialog(frm);
        }

        public override string Title
        {
            get { return "Branch Line Manager"; }
        }

        public override string HelpPageName
        {
            get { return "Branch+Line+Manager+Dialog"; }
        }

        public override IEnumerable<FormButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            yield return new CancelButton("Close", true);
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddGroupBox("Information")
                .AddLabel(
                    @"A branch line is a copy of your project at a certain point in time that you " +
                    @"can modify independently of the main line. For example, you can create a " +
                    @"branch line of the project as it is running in production. You can apply fixes to " +
                    @"this branch line without interfering with the main line where you are developing new functionality.");
            // The getter and setter bind the combo box to sprintrProject, so selecting a project
            // runs SetSprintrProject and fetches that project's branches; the validator reports an
            // error while none is selected.
            grp.AddGroupBox("Source")
                .AddChoiceControl("Team Server project", ModelerGui.Sprintr.Projects, sp => sp.Name,
                                  new ComboBoxAndButtonEditController<ISprintrProject>
                                      ("Refresh", () => ModelerGui.Sprintr.RefreshProjects(true)))
                .Get(() => sprintrProject)
                .Set(SetSprintrProject)
                .Validate(() => sprintrProject != null ? null : new Validation(ValidationType.Error, "Please select a Team Server project."));

            grp.AddGroupBox("Branch lines")
                .AddGrid<Zenranix.Modeler.VersionControl.IRevLine>("Branch lines", () => branches, config =>
                       {
                           config.AddTextColumn("Name", 150, branch => branch.BranchName);
                           // Last-change times are converted to local time for display.
                           config.AddDateColumn("Last Commit", 200, erl => erl.LastChanged.ToLocalTime()).Sort(false);
                           config.AddToolNewButton(() => CreateBranch(uiForm));
                           config.AddToolDeleteButton(DeleteBranch);
                       }, 300)
                .ShowLabel(false)
                .Editable(sprintrProject != null);
        }

        private void DeleteBranch(IRevLine revLine)
        {
            // The warning defaults to Cancel, so only an explicit Delete answer goes on to remove
            // the branch.
            var reply = Dialogs.AskWarning(
                string.Format("You are about to delete the branch line '{0}' from the Team Server repository of project '{1}'.", revLine.BranchName, sprintrProject.Name) +
                @" This operation cannot be undone. Existing downloads of this branch will be unable to keep using version control. Are you sure you want to delete this branch line?",
                DeleteBranchEnum.Cancel);
            if (reply != DeleteBranchEnum.Delete) return;

            try
            {
                // The URL is built by plain string concatenation, so RelativeUrl must continue
                // exactly where SvnLocation ends.
                var uri = new Uri(sprintrProject.SvnLocation + revLine.RelativeUrl);
                var logMessage = string.Format("Deleted branch '{0}'.", revLine.BranchName);
                ProgressUtil.Do("Deleting branch line...", () => ModelerGui.Instance.SvnConnector.RemoteDelete(uri, logMessage));
                // The row is dropped only after RemoteDelete returns; a VersionControlException
                // skips this line, leaves the list unchanged and is reported instead.
                branches.Remove(revLine);
            }
            catch (VersionControlException vce)
            {
                SvnConnector.HandleVersionControlException(vce,
                    string.Format("An error occurred while deleting branch line '{0}'.", revLine.BranchName));
            }
        }

        private IRevLine CreateBranch(IUIFrameworkForm uiForm)
        {
            var form = new CreateBranchForm(sprintrProject);
            // Returning null when the dialog is dismissed or the branch operation reports failure
            // leaves the grid without a new row.
            if (!form.ShowDialog()) return null;
            if (!ProgressUtil.Do("Creating branch line...", () => ModelerGui.Instance.SvnConnector.Branch(form.SourceUri, form.SourceLogItem, form.SourceDescription, form.TargetLocation,
                                                                              form.NewBranchName))) return null;
            // The new row takes the local clock as its last-change time instead of a time read
            // back from the repository.
            var newBranch = new BranchRevLine(form.NewBranchName, DateTime.Now);

            if (
                Dialogs.AskQuestion(
                    string.Format("The branch line was successfully created.{0}{0}Do you want to download and open the branch line?",
                                  Environment.NewLine)))
            {
                // The manager closes first, and the checkout is handed to the GUI thread executor
                // instead of running inside this tool callback.
                uiForm.Cancel();
                var revCheckouter = ServiceLocator.Resolve<IRevCheckouter>();
                guiThreadExecutor.ExecuteAsync(() => revCheckouter.Checkout(form.TargetLocation));
            }

            // The row is added whether or not the user chose to open the new branch.
            branches.Add(newBranch);
            return newBranch;
        }

        private void SetSprintrProject(ISprintrProject value)
        {
            sprintrProject = value;
            RetrieveProjectInfo();
        }

        /// <summary>
        /// Resetting to an empty list first means a null project or a cancelled retrieval leaves no
        /// rows, not the previous project's lines.
        /// </summary>
        private void RetrieveProjectInfo()
        {
            branches = new List<Zenranix.Modeler.VersionControl.IRevLine>();
            if (sprintrProject == null) return;

            var process = new Process("Retrieve Information", true);
            process.AddStep("Retrieve branch lines", false, info =>
                       {
                           info.ReportMessage("Retrieving branch lines...");
                           var repository = new RevSprintrRepository(sprintrProject);
                           var result = ModelerGui.Instance.SvnConnector.GetBranches(repository);
                           // A missing result marks the step as cancelled and keeps the empty
                           // list.
                           if (!result.HasValue)
                           {
                               info.Cancelled = true;
                               return;
                           }
                           branches = result.Value.ToList();
                       });
            ProgressUtil.Run(process);
        }

        /// <summary>
        /// Answers offered by the delete warning, where Cancel is the default.
        /// </summary>
        private enum DeleteBranchEnum
        {
            Delete,
            Cancel
        }
    }
}
