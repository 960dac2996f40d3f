/*
 * Dialog model for opening a project, either a local project file or a Team Server project on a
 * chosen development line. Picking a Team Server project goes through SetSprintrProject, which
 * fetches the project's lines and checks whether its trunk is empty. Picking a line goes through
 * SetBranch, which looks for known local checkouts of that project and line. When no checkout is
 * known, a ProjectDirectoryFormPart offers a new download directory. OnOKPressed validates the
 * choice, and callers then read OpenProjectType to decide whether to open LocalProjectFilePath or
 * check out SprintrRevLocation into SprintrProjectDirectory.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UIFramework;
using System;
using System.Windows.Forms;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Main
{
    using Zenranix.Modeler.UserManagement;

    /// <summary>
    /// This class serves as a story-board interaction for opening modeler projects.
    /// </summary>
    internal class OpenProjectForm : DefaultFormSpec
    {
        private const string EMPTY_TEAM_SERVER_MESSAGE =
            "The Team Server project that you are opening has not been initialized yet. You can open or create a local project and then upload it to the Team Server by using the menu item 'Team > Upload to Team Server'.";

        private const string SIGN_IN_TEXT = "Please sign in to view your Team Server projects.";

        private const string NO_SPRINTR_PROJECTS_TEXT =
            "It appears that you do not have any Team Server projects.\r\n\r\nYou can open a local project and upload it to the Team Server, create a new Team-Server-enabled project or join an existing one through the online Zenranix Platform.";

        private const string NO_SPRINTR_ACCOUNT_MESSAGE =
            "Could not retrieve your Team Server projects because you do not have a Zenranix account.";
        
        /// <summary>
        /// Created by SetBranch only when the current line has no known checkout; otherwise it is
        /// null.
        /// </summary>
        private ProjectDirectoryFormPart projectDirFormPart;
        /// <summary>
        /// Projects known from the settings, loaded once in the constructor and searched for
        /// checkouts on each line change.
        /// </summary>
        private readonly List<ProjectInfo> existingProjects;

        public ISprintrProject SprintrProject { get; private set; }
        public List<IRevLine> Branches { get; private set; }

        private ProjectType projectType;
        private string localProjectFilePath;
        /// <summary>
        /// Set only when the remote trunk is reported empty; it blocks the disk-location controls
        /// and OK.
        /// </summary>
        private bool isTrunkEmpty;
        private IRevLine line;
        /// <summary>
        /// Known checkouts of the current project and line; checkout is the one to open, defaulting
        /// to the first.
        /// </summary>
        private List<ProjectInfo> checkouts;
        private ProjectInfo checkout;
        private readonly ISignInManager signInManager;

        /// <summary>
        /// ResetUI must run before SetSprintrProject so that the fields hold empty defaults when no
        /// project is passed in, since SetSprintrProject returns early on null.
        /// </summary>
        public OpenProjectForm(ISprintrProject sprintrProject = null)
        {
            this.signInManager = DIContainer.ServiceLocator.Resolve<ISignInManager>();
            this.existingProjects = ModelerGui.Instance.Settings.GetExistingProjects();
            this.projectType = ProjectType.Sprintr;

            this.ResetUI();
            this.SetSprintrProject(sprintrProject);
        }

        public override string Title
        {
            get { return "Open Project"; }
        }

        public override string HelpPageName
        {
            get { return "Open+Project+Dialog"; }
        }

        private void ResetUI()
        {
            this.SprintrProject = null;
            this.localProjectFilePath = "";
            this.isTrunkEmpty = false;
            this.Branches = new List<IRevLine>();
            this.line = null;
            this.checkouts = new List<ProjectInfo>();
            this.checkout = null;
        }

        /// <summary>
        /// Rebuilding on show makes the contents reflect state that the constructor may have
        /// changed, such as the lines fetched for a preselected project.
        /// </summary>
        public override void OnShown(IUIFrameworkForm form)
        {
            form.RebuildContents();
        }

        /// <summary>
        /// Local whenever an existing checkout is selected, including one adopted by
        /// CheckForExistingCheckout; SprintrCheckout means a fresh download into
        /// SprintrProjectDirectory.
        /// </summary>
        public OpenProjectType OpenProjectType
        {
            get
            {
                if (this.projectType == ProjectType.Local || this.checkout != null)
                {
                    return OpenProjectType.Local;
                }
                return OpenProjectType.SprintrCheckout;
            }
        }

        public string LocalProjectFilePath
        {
            get
            {
                // For a Team Server project this reads the selected checkout's path, so it expects
                // OpenProjectType to be Local.
                if (this.projectType != ProjectType.Local)
                {
                    return this.checkout.FilePath;
                }
                return this.localProjectFilePath;
            }
        }

        public IRevLocation SprintrRevLocation
        {
            get
            {
                // Combines the selected project with the selected line; it needs both to be set.
                return this.SprintrProject.GetRevLocation(this.line);
            }
        }

        public string SprintrProjectDirectory
        {
            get { return this.projectDirFormPart.ProjectDirectory; }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var grpProject = grp.AddGroupBox("Project");

            grpProject.AddRadioButtonsEnum<ProjectType>("Location")
                .Get(() => this.projectType)
                .Set(v => this.SetProjectType(v, uiForm));

            if (this.projectType == ProjectType.Local)
            {
                // The text box always shows an empty string; the Browse button is what records the
                // path, and choosing a file commits the form.
                grpProject.AddTextBoxAndButton("Project file", "Browse...", () => this.ShowOpenFileDialog(uiForm), true).Get(() => "").Target(Target.Wpf);
            }
            else
            {
                this.CollectSprintrControls(grp, grpProject);
            }
        }

        private void SetProjectType(ProjectType projectType, IUIFrameworkForm form)
        {
            this.projectType = projectType;

            // Switching to Local rebuilds the form so the file controls appear, then opens the
            // file picker at once.
            if (projectType == ProjectType.Local)
            {
                form.RebuildContents();
                this.ShowOpenFileDialog(form);
            }
        }

        private void CollectSprintrControls(IGroup grp, GroupBoxSpec grpProject)
        {
            // Choosing a project goes through SetSprintrProject, which resets the line list and
            // the checkout state.
            grpProject.AddChoiceControl("Team Server project", ModelerGui.Instance.SprintrConnector.Projects, sp => sp.Name, new ComboBoxAndButtonEditController<ISprintrProject>("Refresh", () => ModelerGui.Instance.SprintrConnector.RefreshProjects(true)))
                .Get(() => this.SprintrProject)
                .Set(this.SetSprintrProject)
                .Validate(() => this.SprintrProject == null ? new Validation(ValidationType.CommitBlockingError,"Please select a Team Server project.") : null);

            // A hint is shown only when the project list cannot be used: not signed in, no
            // account, or no projects.
            var label = this.GetSprintrProjectsText();
            if (label != null)
            {
                grpProject.AddLabel(label).IndentControlMargin();
            }

            grpProject.AddComboBox("Development line",
                this.Branches,
                b => b.Caption)
                .Get(() => this.line)
                .Set(this.SetBranch);

            if (this.isTrunkEmpty)
            {
                grpProject.AddLabel(EMPTY_TEAM_SERVER_MESSAGE).IndentControlMargin();
            }
            // Disk-location choices are shown only for a usable selection; an empty trunk has
            // nothing to download.
            if (this.SprintrProject != null && this.line != null && !this.isTrunkEmpty)
            {
                var grpLocation = grp.AddGroupBox("Disk location");
                // The controls depend on how many checkouts are known: none offers a download
                // directory, one shows its directory read-only, and several let the user pick
                // which one to open.
                switch (this.checkouts.Count)
                {
                    case 0:
                        grpLocation.AddLabel(
                            "You do not have this project on disk yet. Please choose a directory where the project will be downloaded.");

                        this.projectDirFormPart.CollectControls(grpLocation);
                        break;
                    case 1:
                        grpLocation.AddLabel(
                            "You have this project on disk.");
                        grpLocation.AddTextBox(
                            "Project directory")
                            .Get(
                            () => Path.GetDirectoryName(this.checkout.FilePath));
                        break;
                    default:
                        grpLocation.AddLabel(
                            "You have multiple copies of this project on disk.");
                        grpLocation.AddRadioButtons("Project directory",
                            this.checkouts,
                            c => Path.GetDirectoryName(c.FilePath))
                            .Get(() => this.checkout)
                            .Set(v => this.checkout = v);
                        break;
                }
            }
        }

        private string GetSprintrProjectsText()
        {
            // Checks run from the most basic condition outward, so a signed-out user sees the
            // sign-in text even when the project list is empty.
            if (!this.signInManager.IsUserSignedIn)
            {
                return SIGN_IN_TEXT;
            }
            
            if (!ModelerGui.Instance.SprintrConnector.CouldRetrieveSprintrProjects)
            {
                return NO_SPRINTR_ACCOUNT_MESSAGE;
            }
            if (ModelerGui.Instance.SprintrConnector.Projects.Count == 0)
            {
                return NO_SPRINTR_PROJECTS_TEXT;
            }

            return null;
        }

        private void SetSprintrProject(ISprintrProject newSprintrProject)
        {
            this.SprintrProject = newSprintrProject;
            if (this.SprintrProject == null)
            {
                return;
            }
            // Trunk is selected at once, before anything is fetched, so the form has a usable line
            // even if retrieving the lines fails.
            this.isTrunkEmpty = false;
            this.Branches = new List<IRevLine> {TrunkRevLine.Instance};
            this.SetBranch(TrunkRevLine.Instance);
            // Runs under a progress display; when RetrieveLines returns no value the trunk-only
            // list stays, and the selected line is kept as trunk rather than reset.
            ProgressUtil.Do("Retrieving information...", () =>
            {
                var linesToRetrieve = SprintrProject.RetrieveLines();
                if (!linesToRetrieve.HasValue) return;
                this.Branches = new List<IRevLine>(linesToRetrieve.Value);
                var trunkRemoteDirIsEmpty =
                    ModelerGui.Instance.SvnConnector.IsRemoteDirectoryEmpty(
                        this.SprintrProject.GetRevLocation(TrunkRevLine.Instance).Url);
                // When emptiness cannot be determined, isTrunkEmpty stays false and the project is
                // treated as not empty.
                if (!trunkRemoteDirIsEmpty.HasValue)
                    return;
                this.isTrunkEmpty = trunkRemoteDirIsEmpty.Value;
            });
        }

        private void SetBranch(IRevLine newBranch)
        {
            this.line = newBranch;
            // Matches each known project against both the selected Team Server project and the
            // line, so the same project on another line is not counted.
            this.checkouts = this.existingProjects.FindAll(p => p.IsCheckoutOf(this.SprintrProject, this.line));
            this.checkout = this.checkouts.FirstOrDefault();
            // The directory part exists only when there is nothing on disk to open; for example,
            // project "Shop" on a line whose BranchName is "dev" suggests a "Shop-dev" directory.
            this.projectDirFormPart = this.checkouts.Count == 0 ? new ProjectDirectoryFormPart("") : null;
            if (this.projectDirFormPart != null)
            {
                this.projectDirFormPart.SetSuggestedProjectName(this.SprintrProject.Name + "-" + this.line.BranchName);
            }
        }

        private void ShowOpenFileDialog(IUIFrameworkForm form)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Title = "Open Project";
                openFileDialog.Filter = "Zenranix Project Files (*.mpr;*.mpk)|*.mpr;*.mpk|All Files (*.*)|*.*";
                openFileDialog.RestoreDirectory = true;

                // Cancelling leaves the previous path unchanged; OK stores the file and commits
                // the form immediately.
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    this.localProjectFilePath = openFileDialog.FileName;
                    form.Commit();
                }
            }
        }

        public override bool OnOKPressed()
        {
            if (this.projectType == ProjectType.Sprintr)
            {
                // An empty trunk shows the explanatory message and keeps the dialog open.
                if (this.isTrunkEmpty)
                {
                    Dialogs.Info(EMPTY_TEAM_SERVER_MESSAGE);
                    return false;
                }
                // If the chosen directory already holds a matching checkout it is adopted and the
                // empty-directory check is skipped; otherwise the directory must pass
                // BeforeCommit, which may create it.
                if (this.projectDirFormPart != null && !this.CheckForExistingCheckout())
                {
                    if (!this.projectDirFormPart.BeforeCommit())
                    {
                        return false;
                    }
                }
            }
            else
            {
                // Only a Local choice needs a file path; without one the dialog stays open.
                if (string.IsNullOrEmpty(this.localProjectFilePath))
                {
                    Dialogs.Info("Please select a project file using the 'Browse...' button.");
                    return false;
                }
            }
            return base.OnOKPressed();
        }

        private bool CheckForExistingCheckout()
        {
            // Adopts a directory only when it contains exactly one .mpr file and that file is a
            // checkout of the same project and line; zero or several files fall through to the
            // normal directory checks.
            if (this.checkouts.Count == 0 && Directory.Exists(this.projectDirFormPart.ProjectDirectory))
            {
                var checkoutFiles = Directory.GetFiles(
                    this.projectDirFormPart.ProjectDirectory,
                    "*.mpr");
                if (checkoutFiles.Length == 1)
                {
                    var newProject = new ProjectInfo(checkoutFiles[0]);
                    if (newProject.IsCheckoutOf(this.SprintrProject, this.line))
                    {
                        // Setting checkout makes OpenProjectType report Local, so the existing
                        // copy is opened instead of a new download.
                        this.checkout = newProject;
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
