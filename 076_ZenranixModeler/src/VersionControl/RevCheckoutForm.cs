/*
 * Collects where to download a project from and where to put it on disk. The selected Team Server
 * project and development line are kept as form state. Choosing a project resets the line to
 * trunk, reloads the line list and suggests a directory name in the form "<project>-<branch>".
 * Picking a line updates that suggestion again. After the dialog closes, CheckoutLocation combines
 * the two selections, while ProjectDirectory and the commit check come from the directory form
 * part.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.VersionControl
{
    public class RevCheckoutForm : FormObject
    {
        private readonly ProjectDirectoryFormPart projectDirFormPart;

        private ISprintrProject sprintrProject;
        private IRevLine branch;
        /// <summary>
        /// Starts empty. RefreshBranches replaces the whole list object rather than refilling it.
        /// </summary>
        private List<IRevLine> branches = new List<IRevLine>();

        public RevCheckoutForm(RevLocation location = null)
        {
            // Without a location the suggested project name starts empty.
            projectDirFormPart = new ProjectDirectoryFormPart(location == null ? "" : location.GetSuggestedProjectName());
            sprintrProject = null;
            branch = null;

            if (location != null)
            {
                branch = location.Line;
                // Lines are only fetched when the location points at a Team Server project;
                // otherwise branch is set but the project stays null.
                if (RevLocationUtil.IsSprintrProject(location))
                {
                    sprintrProject = RevLocationUtil.GetSprintrProject(location);
                    RefreshBranches();
                }
            }
        }

        /// <summary>
        /// Needs a selected project, because member access on a null project throws. The validation
        /// on the project choice blocks committing while none is selected.
        /// </summary>
        public IRevLocation CheckoutLocation { get { return sprintrProject.GetRevLocation(branch); } }
        public string ProjectDirectory { get { return projectDirFormPart.ProjectDirectory; } }

        private void RefreshBranches()
        {
            branches = new List<IRevLine>();
            if (sprintrProject != null)
            {
                var linesOption = ProgressUtil.Do("Retrieving development lines...",
                    () => sprintrProject.RetrieveLines()
                );
                // When no value comes back, the list stays empty.
                if (linesOption.HasValue)
                    branches = linesOption.Value.ToList();
            }
        }

        public override void CollectControls(FormSpec form)
        {
            var remote = form.AddGroupBox("Remote location");

            remote.AddChoiceControl("Team Server project", ModelerGui.Instance.SprintrConnector.Projects, sp => sp.Name, new ComboBoxAndButtonEditController<ISprintrProject>("Refresh", () => {
                ModelerGui.Instance.SprintrConnector.RefreshProjects(true);
            }))
                .Get(() => sprintrProject)
                .Set(v =>
                {
                    this.sprintrProject = v;

                    // Clearing the project leaves the branch and the suggested name as they were.
                    if (sprintrProject == null)
                        return;

                    this.branch = TrunkRevLine.Instance;
                    RefreshBranches();

                    // For example, project "Shop" on trunk suggests "Shop-" followed by trunk's
                    // BranchName.
                    projectDirFormPart.SetSuggestedProjectName(sprintrProject.Name + "-" + branch.BranchName);
                })
                .Validate(() => sprintrProject != null ? null : new Validation(ValidationType.BlockingError, "Please select a Team Server project."));

            remote.AddComboBox("Development line", this.branches, b => b.Caption)
                .Get(() => branch)
                .Set(v =>
                {
                    this.branch = v;
                    // This reads sprintrProject.Name, so it relies on a project already being
                    // chosen.
                    projectDirFormPart.SetSuggestedProjectName(sprintrProject.Name + "-" + branch.BranchName);
                });

            projectDirFormPart.CollectControls(form.AddGroupBox("Disk location"));
        }

        public override bool BeforeCommit()
        {
            return projectDirFormPart.BeforeCommit();
        }
    }
}
