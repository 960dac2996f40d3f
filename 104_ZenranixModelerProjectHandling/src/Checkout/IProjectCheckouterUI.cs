using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.ProjectHandling.Checkout
{
    public interface IProjectCheckouterUI
    {
        /// <returns>The project directory path of the newly checked out project, or an empty option if the checkout action was aborted (or failed).</returns>
        Option<string> CheckoutProject();
        /// <returns>The project directory path of the newly checked out project, or an empty option if the checkout action was aborted (or failed).</returns>
        Option<string> CheckoutPrivateProject();
        /// <summary>
        /// Returns the checked-out directory, or an empty option when cancelled, when the open
        /// project would not close, or when checkout failed.
        /// </summary>
        Option<string> CheckoutBranch(IRemoteRepository remoteRepository, IRevLine branchToCheckout);
        /// <summary>
        /// Adds the step only for collaboration-enabled projects; a failed read lets the user
        /// cancel the process.
        /// </summary>
        void AddUpdateFromWebModelerStep(IProcess process, ISprintrProject sprintrProject, IRevLine branch);
        /// <summary>
        /// The step throws ProjectCheckoutException when the version control checkout fails.
        /// </summary>
        void AddCheckoutStep(IProcess process, IRemoteRepository remoteRepository, IRevLine branchToCheckout, string projectDirectory);
    }
}
