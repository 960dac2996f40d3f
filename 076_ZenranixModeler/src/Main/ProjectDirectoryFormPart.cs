/*
 * Manages the project directory shown in project dialogs. It suggests a directory named after the
 * project under the default projects directory, adding a numeric suffix when that place is already
 * used. Suggestions stop once the user edits the field. BeforeCommit accepts only an empty,
 * unversioned directory or one it can create, and on success remembers the parent directory as the
 * new default.
 */
using System.IO;
using System.Windows.Forms;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.Main
{
    public class ProjectDirectoryFormPart
    {
        private readonly string defaultProjectsDir;

        /// <summary>
        /// Set by the directory picker; once true, later suggested names no longer overwrite the
        /// user's choice.
        /// </summary>
        private bool userChanged;

        public string ProjectDirectory { get; set; }

        public ProjectDirectoryFormPart(string suggestedProjectName)
        {
            this.defaultProjectsDir = ModelerGui.Instance.Settings.DefaultProjectsDirectory;
            this.userChanged = false;

            this.SetSuggestedProjectName(suggestedProjectName);
        }

        public void SetSuggestedProjectName(string suggestedProjectName)
        {
            // With no default projects directory, ProjectDirectory keeps its previous value, which
            // is null on a new instance, and validation then reports it as empty.
            if (!this.userChanged && this.defaultProjectsDir != null)
            {
                this.ProjectDirectory = GetUniqueProjectDirectory(this.defaultProjectsDir, suggestedProjectName);
            }
        }

        public void CollectControls(IGroup container)
        {
            container.AddFormControl(
                "Project directory",
                new DirectoryPickerEditController(
                    "Please select the project directory.",
                    ModelerGui.Instance.Settings.DefaultProjectsDirectory,
                    true))
                .Get(() => this.ProjectDirectory)
                .Set(
                v =>
                {
                    this.ProjectDirectory = v;
                    this.userChanged = true;
                })
                .Validate(
                    () => string.IsNullOrWhiteSpace(this.ProjectDirectory)
                              ? new Validation(ValidationType.CommitBlockingError,"The project directory cannot be empty."): 
                        !FileSystemUtil.IsValidPath(this.ProjectDirectory.Trim()) ? new Validation(ValidationType.CommitBlockingError,"The project directory is not a valid path.") : null);

            container.AddLabel(
                "The project directory is the directory where the project file (.mpr) and related files such as Java actions and widgets are stored.")
                .IndentControlMargin();
        }

        public bool BeforeCommit()
        {
            var result = true;

            
            // An existing directory must have no entries at all, and an empty one must not be
            // reported as versioned.
            if (Directory.Exists(this.ProjectDirectory))
            {
                if (Directory.GetFileSystemEntries(this.ProjectDirectory).Length > 0)
                {
                    Dialogs.Error("The directory '" + this.ProjectDirectory + "' is not empty. Please select an empty directory.");
                    result = false;
                }
                else if (SvnConnector.IsVersioned(this.ProjectDirectory))
                {
                    Dialogs.Error("The directory '" + this.ProjectDirectory + "' is under version control. Please select another directory.");
                    result = false;
                }
            }
            else
            {
                try
                {
                    // The directory is created here, during validation, before any of the caller's
                    // own later checks run.
                    Directory.CreateDirectory(this.ProjectDirectory);
                }
                catch (System.Exception e)
                {
                    Dialogs.Error("The directory '" + this.ProjectDirectory + "' could not be created.", e.ToString());
                    result = false;
                }
            }
            if (result)
            {
                // Stores the parent as the new default; for example, "Projects/Shop" makes
                // "Projects" the directory used for the next suggestion.
                ModelerGui.Instance.Settings.DefaultProjectsDirectory = Path.GetDirectoryName(this.ProjectDirectory);
            }
            return result;
        }

        public static string GetUniqueProjectDirectory(string defaultProjectsDir, string projectName)
        {
            // A null or empty name becomes "Project" before being turned into a valid file name.
            var saneProjectName = FileSystemUtil.MakeValidFileName(string.IsNullOrEmpty(projectName) ? "Project" : projectName);

            var directory = Path.Combine(defaultProjectsDir, saneProjectName);
            var counter = 2;
            // Example: if "Projects/Shop" exists and has entries, "Shop_2" is tried, then
            // "Shop_3", and so on; a directory that is missing or empty is accepted as is.
            while (Directory.Exists(directory) && Directory.GetFileSystemEntries(directory).Length > 0)
            {
                directory = Path.Combine(defaultProjectsDir, saneProjectName + "_" + counter++);
            }

            return directory;
        }
    }
}
