/*
 * Dialog model for importing a project package or downloading an App Store project. It collects a
 * target project directory and, optionally, Team Server upload settings. CollectControls builds a
 * "Common" group from a ProjectDirectoryFormPart and a "Team Server" group whose controls write
 * straight into this form's fields. BeforeCommit checks the directory, signs in and checks the
 * chosen remote location before the dialog can close. After ShowDialog returns true, callers read
 * ProjectDirectory and SprintrInfo.
 */
namespace Zenranix.Modeler.Main
{
    using Zenranix.Modeler.SprintrConnector;
    using Zenranix.Modeler.UIFramework;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.UserManagement;
    using Zenranix.Modeler.VersionControl;
    using Zenranix.Modeler.VersionControl.Branches;

    public class ImportProjectForm : FormObject
    {
        private readonly bool isDownloadFromAppStore;
        /// <summary>
        /// Starts from the caller's suggestion and is afterwards toggled by the "Enable Team
        /// Server" radio buttons.
        /// </summary>
        private bool uploadToSprintr;
        private readonly ISignInManager signInManager;
        /// <summary>
        /// True selects a new repository named by newProjectName, false selects
        /// existingSprintrProject; the constructor starts it at true.
        /// </summary>
        private bool createNewSprintrProject;
        private string newProjectName;
        private ISprintrProject existingSprintrProject;
        private readonly ProjectDirectoryFormPart projectDirFormPart;

        public ImportProjectForm(string suggestedNewProjectName, bool isDownloadFromAppStore, bool suggestToUploadToSprintr, ISignInManager signInManager)
        {
            this.isDownloadFromAppStore = isDownloadFromAppStore;
            this.uploadToSprintr = suggestToUploadToSprintr;
            this.signInManager = signInManager;
            this.projectDirFormPart = new ProjectDirectoryFormPart(suggestedNewProjectName);
            this.createNewSprintrProject = true;
            this.newProjectName = suggestedNewProjectName;
        }

        /// <summary>
        /// Built from the current field values on every read: null when upload is off, otherwise a
        /// new-repository description carrying the typed name or a description wrapping the
        /// selected existing project.
        /// </summary>
        public SprintrUploadInfo SprintrInfo
        {
            get 
            {
                if (!this.uploadToSprintr)
                {
                    return null;
                }
                if (this.createNewSprintrProject)
                {
                    return new CreateSprintrProjectInfo(this.newProjectName);
                }
                return new UseExistingSprintrProjectInfo(this.existingSprintrProject);
            }
        }

        public string ProjectDirectory
        {
            get { return this.projectDirFormPart.ProjectDirectory; }
        }

        private IRevLocation UploadLocation
        {
            get 
            {
                // Since the existing project is picked from a list originally retrieved from the sprintr server, it 
                // should also have a sprintr URL
                return ObjectUtil.Apply(this.existingSprintrProject, p => p.GetRevLocation(TrunkRevLine.Instance), null);
            }
        }

        public bool ShowDialog()
        {
            // The caption depends on isDownloadFromAppStore; the result is true only for
            // DialogResult.OK, and the using block disposes the window afterwards.
            using (var form = new UIFrameworkForm(this.isDownloadFromAppStore ? "Download App Store Project" : "Import Project Package", this))
            {
                return form.ShowDialog() == System.Windows.Forms.DialogResult.OK;
            }
        }

        /// <summary>
        /// Example: a new project named "  Shop " with upload enabled gives "Shop-main", while a
        /// blank name gives "Project", or "Project-main" when uploading; with an existing project
        /// selected, that project's name is used instead.
        /// </summary>
        private void UpdateSuggestedProjectName()
        {
            var name = this.createNewSprintrProject ? this.newProjectName : ObjectUtil.Apply(this.existingSprintrProject, p => p.Name, "");
            var projectName = name.Trim() == "" ? "Project" : name.Trim();
            if (this.uploadToSprintr)
            {
                projectName += "-main";
            }
            this.projectDirFormPart.SetSuggestedProjectName(projectName);
        }

        public override void CollectControls(FormSpec form)
        {
            // Runs before the controls are built so the directory suggestion follows the latest
            // name and upload choice; the form part ignores it once the user has edited the
            // directory.
            this.UpdateSuggestedProjectName();

            var commonGroup = form.AddGroupBox("Common");
            this.projectDirFormPart.CollectControls(commonGroup);

            this.CollectTeamServerControls(form);
        }

        private void CollectTeamServerControls(FormSpec form)
        {
            var g = form.AddGroupBox("Team Server");

            g.AddRadioButtonsBool("Enable Team Server", "Yes", "No")
                .Get(() => this.uploadToSprintr)
                .Set(v => this.uploadToSprintr = v);

            // Editable receives uploadToSprintr as it stands when the controls are collected, so
            // these controls become enabled or disabled only when the form collects its controls
            // again.
            g.AddRadioButtonsBool("Upload to", "New repository", "Existing repository")
                .Get(() => this.createNewSprintrProject)
                .Set(v => this.createNewSprintrProject = v)
                .Editable(this.uploadToSprintr);

            // Only one of the name box or the project picker is built, chosen from
            // createNewSprintrProject at collection time.
            if (this.createNewSprintrProject)
            {
                // A whitespace-only name counts as empty and blocks the commit.
                g.AddTextBox("Project name").Get(() => this.newProjectName).Set(v => this.newProjectName = v).Editable(this.uploadToSprintr).Validate(
                    () => this.newProjectName.Trim() == "" ? Validation.BlockingError("The project name cannot be empty.") : null);
            }
            else
            {
                g.AddChoiceControl("Team Server project", ModelerGui.Instance.SprintrConnector.Projects, sp => sp.Name, new ComboBoxAndButtonEditController<ISprintrProject>("Refresh", () => ModelerGui.Instance.SprintrConnector.RefreshProjects(true)))
                    .Get(() => this.existingSprintrProject).Set(v => this.existingSprintrProject = v).Editable(this.uploadToSprintr).Validate(
                        () => this.existingSprintrProject == null ? new Validation(ValidationType.CommitBlockingError,"Please select a Team Server project.") : null);
            }

            g.AddLinkLabel("Frequently asked questions about the Team Server", () => HelpUtil.OpenHelpPage("Team+Server+FAQ")).IndentControlMargin();
        }

        /// <summary>
        /// The checks run in order and stop at the first failure: the local directory first, then
        /// sign-in, and the remote check only after signing in succeeds.
        /// </summary>
        public override bool BeforeCommit()
        {
            if (!this.projectDirFormPart.BeforeCommit())
            {
                return false;
            }
            if (this.uploadToSprintr)
            {
                if (!this.signInManager.SignIn())
                {
                    return false;
                }
                // Only applies to an existing repository, and only an explicit false from
                // CheckRemoteDirectoryEmpty blocks; a new repository skips the remote check.
                if (!this.createNewSprintrProject && this.UploadLocation.CheckRemoteDirectoryEmpty() == false)
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Describes the Team Server target chosen in the import dialog; both subclasses expose the
    /// name to show for it.
    /// </summary>
    public abstract class SprintrUploadInfo
    {
        public abstract string ProjectName { get; }
    }

    public class CreateSprintrProjectInfo : SprintrUploadInfo
    {
        private readonly string projectName;

        public CreateSprintrProjectInfo(string projectName)
        {
            this.projectName = projectName;
        }

        public override string ProjectName
        {
            get { return this.projectName; }
        }
    }

    public class UseExistingSprintrProjectInfo : SprintrUploadInfo
    {
        private readonly ISprintrProject sprintrProject;
        
        public UseExistingSprintrProjectInfo(ISprintrProject sprintrProject)
        {
            this.sprintrProject = sprintrProject;
        }

        /// <summary>
        /// Read from the wrapped project each time, so it follows that project's current Name.
        /// </summary>
        public override string ProjectName
        {
            get { return this.sprintrProject.Name; }
        }

        public ISprintrProject SprintrProject
        {
            get { return this.sprintrProject; }
        }
    }
}
