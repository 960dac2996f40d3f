/*
 * Lets the user pick a local app file. A text box with a Browse button shows the path chosen in a
 * file dialog, validation blocks while no path is set, and the result wraps that path as local
 * open data.
 */
using System.Windows.Forms;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.ProjectHandling.Openers;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

namespace Zenranix.Modeler.ProjectHandling.View.Openers
{
    internal class LocalAppFormPart
    {
        private string localProjectFilePath;

        public void CollectControls(GroupBoxSpec appGroup, IUIFrameworkForm uiForm)
        {
            // Get binds the box to the stored path; the validator returns a blocking error for a
            // null or empty path and null, meaning no error, otherwise.
            appGroup.AddTextBoxAndButton("App file", "Browse...", () => ShowOpenFileDialog(uiForm)).
                     Get(() => localProjectFilePath).
                     Validate(() => string.IsNullOrEmpty(localProjectFilePath) ? Validation.BlockingError("Please select an app file.") : null);
        }

        internal void ShowOpenFileDialog(IUIFrameworkForm form)
        {
            using (var openFileDialog = new OpenFileDialog())
            {

                openFileDialog.Title = "Open App";
                // The first filter lists .mpr and .mpk files and the second lists all files.
                openFileDialog.Filter = "Zenranix App Files (*.mpr;*.mpk)|*.mpr;*.mpk|All Files (*.*)|*.*";
                // RestoreDirectory puts the process's current directory back after the dialog
                // closes.
                openFileDialog.RestoreDirectory = true;

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    localProjectFilePath = openFileDialog.FileName;
                    // Commit runs only when a file was chosen; cancelling leaves the previous path
                    // as it was.
                    form.Commit();
                }
            }
        }

        internal void ClearForm()
        {
            localProjectFilePath = null;
        }

        internal OpenAppData GetOpenAppData()
        {
            // A cleared or never-set path gives Local data with a null path.
            return new OpenAppData.Local(localProjectFilePath);
        }
    }
}
