/*
 * Gathers the upload target for putting the open project on Team Server. The target is either a
 * new repository, named by the user and defaulting to the current project name, or an existing
 * Team Server project. The form is itself the dialog content. ShowDialog returns true on OK, after
 * which callers read CreateNewSprintrProject, ProjectName and ImportLocation. Committing is
 * blocked when an existing project's remote directory is not empty.
 */
using System.Windows.Forms;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.VersionControl
{
    public class RevImportForm : FormObject
    {
        /// <summary>
        /// Stays null until the user picks an existing project.
        /// </summary>
        private ISprintrProject existingSprintrProject;

        public RevImportForm()
        {
            this.CreateNewSprintrProject = true;
            this.ProjectName = ModelerGui.Instance.Project.Name;
            this.existingSprintrProject = null;
        }

        public bool CreateNewSprintrProject { get; private set; }
        public string ProjectName { get; private set; }

        public IRevLocation ImportLocation
        {
            get
            {
                // This points at the trunk of the chosen existing project and is only meaningful
                // when not creating a new repository.
                return ObjectUtil.Apply(existingSprintrProject, p => p.GetRevLocation(TrunkRevLine.Instance));
            }
        }

        public bool ShowDialog()
        {
            var formConfig = new PropertiesFormConfig
            {
                HelpPageName = "Upload+To+Team+Server+Dialog",
            };
            using (var dialog = new UIFrameworkForm("Upload Project to Team Server", this, formConfig) { Width = 600 })
                return dialog.ShowDialog() == DialogResult.OK;
        }

        public override void CollectControls(FormSpec form)
        {
            var existing = form.AddGroupBox("Team Server");

            existing.AddRadioButtonsBool("Upload to", "New repository", "Existing repository", false)
                .Get(() => this.CreateNewSprintrProject)
                .Set(v => this.CreateNewSprintrProject = v);

            // The mode is read at the moment controls are collected, so only the control for the
            // current mode is added.
            if (this.CreateNewSprintrProject)
            {
                existing.AddTextBox("Project name")
                    .Get(() => this.ProjectName)
                    .Set(v => this.ProjectName = v)
                    .Validate(() => this.ProjectName.Trim() == "" ? Validation.BlockingError("The project name cannot be empty.") : null);
            }
            else
            {
                existing.AddChoiceControl("Team Server project", ModelerGui.Instance.SprintrConnector.Projects, sp => sp.Name, new ComboBoxAndButtonEditController<ISprintrProject>("Refresh", () => {
                    ModelerGui.Instance.SprintrConnector.RefreshProjects(true);
                }))
                    .Get(() => this.existingSprintrProject)
                    .Set(v => this.existingSprintrProject = v)
                    .Validate(() => this.existingSprintrProject != null ? null : new Validation(ValidationType.BlockingError, "Please select a Team Server project."));
            }

            existing.AddLinkLabel("Frequently asked questions about the Team Server", () => HelpUtil.OpenHelpPage("Team+Server+FAQ"))
                .IndentControlMargin();
        }

        public override bool BeforeCommit()
        {
            // Short-circuit evaluation means the remote emptiness check only runs for an existing
            // project, which validation has already required to be selected.
            return this.CreateNewSprintrProject || this.ImportLocation.CheckRemoteDirectoryEmpty();
        }
    }
}
