/*
 * Shows a dialog listing the working-copy changes of the open project. ShowDialog first asks the
 * SVN connector for statuses under the project directory while a progress indicator runs. If that
 * fails with a version control error, it reports the error and stops. Otherwise it builds the form
 * from those statuses and a flag telling whether the project's revision status cache has any
 * items. The dialog has only a Close button, and all rendering is left to the form part.
 */
using SharpSvn;
using System.Collections.Generic;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.VersionControl
{
    public class RevChangesOnDiskForm : FormObject
    {
        readonly RevChangesOnDiskFormPart formPart;

        /// <summary>
        /// The constructor is private, so instances are only created through ShowDialog.
        /// </summary>
        private RevChangesOnDiskForm(IEnumerable<SvnStatusEventArgs> statuses, bool hasModelChanges)
        {
            formPart = new RevChangesOnDiskFormPart(statuses, hasModelChanges);
        }

        public static void ShowDialog()
        {
            var project = ModelerGui.Instance.Project;
            ICollection<SvnStatusEventArgs> statuses;
            try
            {
                statuses = ProgressUtil.Do(
                    "Checking for changes...",
                    () => ModelerGui.Instance.SvnConnector.GetStatuses(project.ProjectDir, false)
                );
            }
            catch (VersionControlException exception)
            {
                // The error is reported and no dialog is shown.
                SvnConnector.HandleVersionControlException(exception);
                return;
            }
            catch (System.Exception exception) when (exception.InnerException is VersionControlException)
            {
                // A version control failure wrapped by the progress helper is reported the same way.
                SvnConnector.HandleVersionControlException((VersionControlException)exception.InnerException);
                return;
            }
            // The flag is true as soon as the cache holds one item, for example a single changed
            // document.
            var form = new RevChangesOnDiskForm(statuses, project.RevStatusCache.Items.Count > 0);
            var formConfig = new PropertiesFormConfig
            {
                CancelCaption = "Close",
                ShowOKButton = false,
            };
            using (var dialog = new UIFrameworkForm("Changes on Disk", form, formConfig))
                { dialog.ShowDialog(); }
        }

        public override void CollectControls(FormSpec form)
        {
            formPart.CollectControls(form, 400);
        }
    }
}
