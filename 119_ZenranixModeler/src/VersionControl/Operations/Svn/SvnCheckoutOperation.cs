/*
 * Checks out a branch of a Subversion repository into a directory through the SVN connector and
 * reports a failed checkout as a version control error.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Svn;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Operations.Svn
{
    [Service]
    internal class SvnCheckoutOperation : ICheckoutOperation
    {
        [NotNull] private readonly ISvnConnector svnConnector;

        public SvnCheckoutOperation(
            [NotNull] ISvnConnector svnConnector
        )
        {
            this.svnConnector = svnConnector;
        }

        public Result<Nothing, VersionControlError> Execute(CheckoutRequest request)
        {
            // The connector reports only success or failure, so every failure becomes the same
            // fixed message with no further detail.
            if (!svnConnector.Checkout(request.RemoteRepository, request.BranchToCheckout, request.CheckoutDirectory))
            {
                return NewResult.Error(
                    new VersionControlError("Downloading the App failed.")
                );
            }
            return NewResult.Ok();
        }

        /// <summary>
        /// Pairs ICheckoutOperation with the Subversion system, marking this class as the checkout
        /// implementation for SVN.
        /// </summary>
        public (Type, VersionControlSystem) Signature => (typeof(ICheckoutOperation), VersionControlSystem.Svn);
    }
}
