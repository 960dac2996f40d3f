/*
 * Runs the background checker's full check inside a progress dialog captioned "Checking for
 * errors..." and returns the problems that the dialog's Do passes back from that check.
 */
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core.Problems
{
    [Service]
    internal class BackgroundCheckerUI : IBackgroundCheckerUI
    {
        private readonly IBackgroundChecker backgroundChecker;
        private readonly IProgressDialog progressDialog;

        public BackgroundCheckerUI(IBackgroundChecker backgroundChecker, IProgressDialog progressDialog)
        {
            this.backgroundChecker = backgroundChecker;
            this.progressDialog = progressDialog;
        }

        public IProblems Check()
        {
            return progressDialog.Do<IProblems>("Checking for errors...", () => backgroundChecker.Check());
        }
    }
}
