/*
 * Provides the dialog and download steps of a checkout. ShowDialog runs the checkout form and
 * returns its location and directory, or null unless the dialog is confirmed with OK. Checkout
 * downloads the project while a progress indicator runs. It then requires exactly one .mpr project
 * file in the directory root and tells the user when that is not the case.
 */
using System.Windows.Forms;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Exceptions;
using Zenranix.Modeler.Utility.Gui;
using System.Linq;
using Zenranix.Modeler.Utility.Progress;
using System.IO;
using Zenranix.Common;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    public class RevCheckoutUI : IRevCheckoutUI
    {
        private readonly ISvnConnector svnConnector;

        public RevCheckoutUI([NotNull] ISvnConnector svnConnector)
        {
            if (svnConnector == null)
                throw new System.ArgumentNullException("svnConnector");
            this.svnConnector = svnConnector;
        }

        public RevCheckoutFormResults ShowDialog(RevLocation checkoutLocation)
        {
            var form = new RevCheckoutForm(checkoutLocation);
            var formConfig = new PropertiesFormConfig
            {
                HelpPageName = "Download+From+Team+Server+Dialog",
            };
            using (var dialog = new UIFrameworkForm("Download Project from Team Server", form, formConfig))
                if (dialog.ShowDialog() == DialogResult.OK)
                    return new RevCheckoutFormResults
                        {
                            RevLocation = form.CheckoutLocation,
                            ProjectDirectory = form.ProjectDirectory,
                        };

                // Null means the dialog was not confirmed, and callers stop there.
                return null;
        }

        public bool Checkout(IRevLocation checkoutLocation, string projectDirectory)
        {
            var checkoutSucceeded = false;
            // The result is captured in a local from inside the progress callback, because the
            // value of this call is not used.
            ProgressUtil.Do(false, false, info =>
            {
                info.ReportMessage("Downloading project from Team Server...");
                checkoutSucceeded = svnConnector.Checkout(checkoutLocation, projectDirectory);
            });
            if (!checkoutSucceeded)
                return false;

            // Directory.GetFiles without a search option looks only at the top directory, not
            // subfolders.
            var foundFiles = System.IO.Directory.GetFiles(projectDirectory, "*.mpr");
            if (foundFiles.Length != 1)
            {
                // Zero files give the message "there is no project file"; two or more give "more
                // than one".
                Dialogs.Info(string.Format(
                    "Download was successful but the project cannot be opened because there is "
                  + "{0} project file (*.mpr) in the root of the project directory.",
                    foundFiles.Length == 0 ? "no" : "more than one"));
                return false;
            }

            // A true result guarantees a single .mpr file, which callers can take at index 0.
            return true;
        }
    }
}
