/*
 * Lets the user pick what to check out through the download dialog, then runs the checkout as a
 * progress process. Each public checkout entry maps one dialog variant onto the shared
 * GetCheckoutDirectory. That method closes the open project, queues an optional step that reads
 * the branch on the collaboration side, queues the checkout step and runs the process. The step
 * builders are public so other processes can add the same steps. The result is the checkout
 * directory, or an empty option on a cancelled dialog, a refused close, a failed run or a checkout
 * error.
 */
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Collaboration;
using Zenranix.Modeler.Collaboration.Results;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.ProjectHandling.Openers;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Help;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.ProjectHandling.Checkout
{
    [Service]
    internal class ProjectCheckouterUI : IProjectCheckouterUI
    {
        private readonly IDownloadAppFormController downloadAppFormController;
        private readonly IProjectCloser projectCloser;
        private readonly IDialogs dialogs;
        private readonly ICollaborationProvider collaborationProvider;
        private readonly IHelpPageOpener helpPageOpener;
        private readonly IVersionControlManager versionControlManager;

        public ProjectCheckouterUI(IDownloadAppFormController downloadAppFormController,
            IProjectCloser projectCloser, IDialogs dialogs, ICollaborationProvider collaborationProvider,
            IHelpPageOpener helpPageOpener, IVersionControlManager versionControlManager)
        {
            this.downloadAppFormController = downloadAppFormController;
            this.projectCloser = projectCloser;
            this.dialogs = dialogs;
            this.collaborationProvider = collaborationProvider;
            this.helpPageOpener = helpPageOpener;
            this.versionControlManager = versionControlManager;
        }

        public Option<string> CheckoutProject()
        {
            var checkoutToOption = downloadAppFormController.ShowDialog();
            // A cancelled dialog ends here, before the current project is closed.
            if (!checkoutToOption.HasValue)
            {
                return null;
            }

            return GetCheckoutDirectory(checkoutToOption.Value);
        }

        public Option<string> CheckoutPrivateProject()
        {
            var checkoutToOption = downloadAppFormController.ShowDialogForPrivateProject();
            if (!checkoutToOption.HasValue)
            {
                return null;
            }

            return GetCheckoutDirectory(checkoutToOption.Value);
        }

        public Option<string> CheckoutBranch(IRemoteRepository remoteRepository, IRevLine branchToCheckout)
        {
            // Same flow as the other entries, but the dialog opens on the given repository and
            // branch; the branch manager flow calls this one.
            var checkoutToOption = downloadAppFormController.ShowDialogForBranch(remoteRepository, branchToCheckout);
            if (!checkoutToOption.HasValue)
            {
                return Option.None;
            }

            return GetCheckoutDirectory(checkoutToOption.Value);
        }

        private Option<string> GetCheckoutDirectory(OpenAppData.Checkout projectCheckoutData)
        {
            // The open project must close first; if CloseProject(false) returns false, the
            // checkout is abandoned before any step is queued.
            if (!projectCloser.CloseProject(false))
            {
                return Option.None;
            }

            try
            {
                // The collaboration step, when it is added, is queued ahead of the checkout step.
                var process = new Process("Progress", false);
                AddUpdateFromWebModelerStep(process, projectCheckoutData.SprintrProject, projectCheckoutData.Branch);
                AddCheckoutStep(process, projectCheckoutData.Repository, projectCheckoutData.Branch,
                    projectCheckoutData.CheckoutDirectory);
                // Only a successful run yields the checkout directory; otherwise the result is an
                // empty option.
                if (process.Run())
                {
                    return projectCheckoutData.CheckoutDirectory;
                }

                return Option.None;
            }
            catch (ProgressException e) when (e.InnerException is ProjectCheckoutException projectCheckoutException)
            {
                // Only checkout errors that arrive wrapped in a ProgressException reach this
                // handler; any other exception propagates to the caller.
                dialogs.Info(projectCheckoutException.Message, projectCheckoutException.Details);
                return Option.None;
            }
        }

        public void AddUpdateFromWebModelerStep(IProcess process, ISprintrProject sprintrProject, IRevLine branch)
        {
            // No step is added when collaboration is disabled for the project, so the process may
            // hold only the checkout step.
            if (!collaborationProvider.IsCollaborationEnabled(sprintrProject)) return;
            process.AddStep(Resources.RetrieveWebModelerChangesStepTitle, false, info => 
            {
                info.ReportMessage(Resources.RetrieveWebModelerChangesStepDescription);
                // Reads the branch by project ID and full branch name; a success lets the step
                // finish without any prompt.
                var result = collaborationProvider.TryReadBranch(sprintrProject.ProjectID, branch.FullName);
                // The built ErrorCode has no code for a branch the collaboration side lacks, so that
                // case asks as any other failure does.
                if (RequestResult.IsSuccess(result))
                    return;
                
                string response;
                var buttons = new Internationalization.LocalizableString[] { Resources.ProceedButtonText, Resources.CancelButtonText };
                // An operation already in progress gets its own warning; any other error gets the
                // generic warning with a link to the troubleshooting page.
                if (RequestResult.IsSpecificError(result, ErrorCode.OperationIsInProcess))
                {
                    response = dialogs.AskWarning(Resources.RetrieveWebModelerChangesOperationInProgressFailed,
                        buttons, Resources.CancelButtonText);
                }
                else
                {
                    response = dialogs.AskWarning(
                        Resources.RetrieveWebModelerChangesFailed, Resources.ReadTroubleshootingLink,
                        helpPageOpener.TroubleshootingPageUrl, buttons, Resources.CancelButtonText);
                }

                // Only Cancel requests cancellation; Proceed lets the process go on to the
                // checkout despite the failed read.
                if (response == Resources.CancelButtonText) info.RequestCancellation();
            });
        }

        public void AddCheckoutStep(IProcess process, IRemoteRepository remoteRepository, IRevLine branchToCheckout,
            string projectDirectory)
        {
            process.AddStep(Resources.CheckoutStepTitle, false, info =>
            {
                info.ReportMessage(Resources.CheckoutStepDescription);
                // The branch must be an IGitBranch; any other IRevLine makes this cast throw
                // inside the step.
                var request = new CheckoutRequest(remoteRepository, (IGitBranch)branchToCheckout, projectDirectory);
                // The checkout operation is looked up by the repository's version control system,
                // so the request goes to the matching implementation.
                if (versionControlManager.GetOperation<ICheckoutOperation>(remoteRepository.VersionControlSystem)
                    .Execute(request).IsError(out var error))
                {
                    // Carries the operation's message and details, which GetCheckoutDirectory
                    // shows when the exception reaches it wrapped in a ProgressException.
                    throw new ProjectCheckoutException(error.ErrorMessage, error.ErrorDetails);
                }
            });
        }
    }
}
