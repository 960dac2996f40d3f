/*
 * Puts an unversioned project under version control on a Team Server location, either a newly
 * created Sprintr project or an existing location the user picks, and commits it.
 * UploadCurrentProject is the interactive path. It saves documents, signs in, refuses projects
 * that are already versioned and warns about errors. Then it shows RevImportForm, runs a process
 * of creation, checkout and commit steps sharing one UploadState, and reopens the project.
 * InitialProjectUpload checks out and commits directly, without a progress process, for a Sprintr
 * project handed in by the caller.
 */
using System;
using System.IO;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.UserManagement;
using Zenranix.Common;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Each instance is bound to the one project passed to its constructor by the factory.
    /// </summary>
    class RevUploader : IRevUploader
    {
        private readonly IProject project;
        private readonly IProjectFileOpenerFactory projectFileOpenerFactory;
        private readonly ISignInManager signInManager;
        private readonly IProblemsCheckerUI problemsCheckerUI;
        private readonly IRevCommitterFactory revCommitterFactory;
        private readonly IDocumentManager documentManager;
        private readonly ISvnConnector svnConnector;
        private readonly ISprintrProjectCreator sprintrProjectCreator;

        public RevUploader([NotNull] IProject project, [NotNull] IProjectFileOpenerFactory projectFileOpenerFactory, [NotNull] ISignInManager signInManager, 
            [NotNull] IProblemsCheckerUI problemsCheckerUI, [NotNull] IRevCommitterFactory revCommitterFactory, [NotNull] IDocumentManager documentManager,
            [NotNull] ISvnConnector svnConnector, [NotNull] ISprintrProjectCreator sprintrProjectCreator)
        {
            if (project == null) throw new ArgumentNullException("project");
            if (projectFileOpenerFactory == null) throw new ArgumentNullException("projectFileOpenerFactory");
            if (signInManager == null) throw new ArgumentNullException("signInManager");
            if (problemsCheckerUI == null) throw new ArgumentNullException("problemsCheckerUI");
            if (revCommitterFactory == null) throw new ArgumentNullException("revCommitterFactory");
            if (documentManager == null) throw new ArgumentNullException("documentManager");
            if (svnConnector == null) throw new ArgumentNullException("svnConnector");
            if (sprintrProjectCreator == null) throw new ArgumentNullException("sprintrProjectCreator");

            this.project = project;
            this.projectFileOpenerFactory = projectFileOpenerFactory;
            this.signInManager = signInManager;
            this.problemsCheckerUI = problemsCheckerUI;
            this.revCommitterFactory = revCommitterFactory;
            this.documentManager = documentManager;
            this.svnConnector = svnConnector;
            this.sprintrProjectCreator = sprintrProjectCreator;
        }

        /// <summary>
        /// Returns false only when ShowErrorDialog reports a file-management error. Failure to
        /// check out or commit shows a warning but still returns true.
        /// </summary>
        public bool InitialProjectUpload(ISprintrProject sprintrProject)
        {
            if (!MakeProjectDirectoryVersioned(sprintrProject.GetRevLocation(Branches.TrunkRevLine.Instance)))
            {
                Dialogs.Warning("The Team Server repository has been created, but uploading the project failed. " +
                    "You can retry uploading it to the existing repository via the Team > Upload to Team Server menu item.");
                return true;
            }

            // Files are generated and file management is done before the commit, and a
            // file-management error stops the upload before anything is committed.
            IRevCommitter committer = revCommitterFactory.CreateRevCommitter(project);
            committer.GenerateFiles();
            if (committer.DoFileManagement().ShowErrorDialog())
                return false;

            var metaData = new RevisionMetadata() { ModelerVersion = ModelerVersion.GetVersionText() };
            if (!committer.CommitToRepository("Initial project upload.", metaData).HasValue)
            {
                // Removing the .svn directory makes the project directory unversioned again, so
                // the upload can be retried through the menu named in the warning.
                FileSystemUtil.DeleteFileSystemInfo(new DirectoryInfo(Path.Combine(project.ProjectDir, ".svn")));
                Dialogs.Warning("The Team Server repository has been created, but uploading the project failed. " +
                    "You can retry uploading it to the existing repository via the Team > Upload to Team Server menu item.");
            }
            return true;
        }

        public void UploadCurrentProject()
        {
            if (!documentManager.EnsureAllDocumentsSaved())
                return;

            if (!signInManager.SignIn())
                return;

            // project.IsVersioned catches Team Server projects, while the SvnConnector check below
            // catches plain Subversion working copies.
            if (project.IsVersioned)
            {
                Dialogs.Info("This already is a Team Server project.");
                return;
            }

            if (SvnConnector.IsVersioned(project.FilePath))
            {
                Dialogs.Info("This project is already under version control but is not a Team Server project. If you would like to upload it to the Team Server, first make an unversioned export of the project using TortoiseSVN and upload that instead.");
                return;
            }

            // Errors in the project only prompt; answering no ends the upload.
            if (problemsCheckerUI.HasErrors() && !Dialogs.AskWarning("The project contains errors. Do you still want to upload it?"))
                return;

            var form = new RevImportForm();
            if(!form.ShowDialog())
                return;

            var process = new Process("Upload Project to Team Server", false);
            var state = AddUploadSteps(process, form.CreateNewSprintrProject, form.ProjectName, form.ImportLocation);
            // A failed or cancelled step ends the upload without reopening the project or
            // reporting success.
            if (!ProgressUtil.Run(process))
                return;

            // The project file is reopened from disk after every upload step has run.
            var opener = projectFileOpenerFactory.CreateProjectFileOpener(project.FilePath, false);
            opener.OpenProject();

            Dialogs.Info(String.Format("The project has successfully been uploaded to the {0}", state.UploadLocation.Caption));
        }

        /// <summary>
        /// For a new Team Server project, UploadLocation is only set when the creation step runs.
        /// For an existing location, it is set here before the process starts.
        /// </summary>
        private UploadState AddUploadSteps(Process process, bool createNewTeamServerProject, string projectNameIfNew, IRevLocation importLocationIfExisting)
        {
            UploadState state;
            if (createNewTeamServerProject)
            {
                state = new UploadState(projectNameIfNew);
                AddCreateSprintrProjectStep(process, state);
            }
            else
            {
                state = new UploadState();
                state.UploadLocation = importLocationIfExisting;
            }
            AddUploadProjectSteps(process, state);
            return state;
        }

        private void AddCreateSprintrProjectStep(IProcess process, UploadState state)
        {
            // Note: we create the Sprintr project before we do anything else,
            // so that in case it fails, the user does not have an unversioned
            // directory that he/she needs to clean up manually.
            process.AddStep("Create Team Server project", false, info =>
            {
                info.ReportMessage("Creating Team Server project...");
                state.SprintrProject = sprintrProjectCreator.CreateSprintrProject(state.ProjectName);
                // A null result cancels the process, so the checkout and commit steps that follow
                // never run without a location.
                if (state.SprintrProject == null)
                    info.Cancelled = true;
                else
                    state.UploadLocation = state.SprintrProject.GetRevLocation(Branches.TrunkRevLine.Instance);
            });
        }

        private void AddUploadProjectSteps(Process process, UploadState state)
        {
            process.AddStep("Add project directory", false, info =>
            {
                info.ReportMessage("Adding project directory...");
                if (!MakeProjectDirectoryVersioned(state.UploadLocation))
                    info.Cancelled = true;
            });

            // The commit steps are added after the checkout step and share the same state, so they
            // commit to the location chosen above.
            revCommitterFactory.CreateRevCommitter(project).AddSilentCommitSteps(process, state);
        }

        private bool MakeProjectDirectoryVersioned(IRevLocation uploadLocation)
        {
            // The location is checked out into the existing project directory, making that
            // directory a working copy; a failed checkout returns false before any property is
            // set.
            if (!svnConnector.Checkout(uploadLocation, project.ProjectDir))
                return false;

            if (RevLocationUtil.IsSprintrProject(uploadLocation))
            {
                // Only Sprintr locations get the project id property on the project directory.
                svnConnector.ClientDo(c => c.SetProperty(project.ProjectDir, "mx:sprintr-project-id", RevLocationUtil.GetSprintrProject(uploadLocation).ProjectID));
            }
            return true;
        }
    }
}
