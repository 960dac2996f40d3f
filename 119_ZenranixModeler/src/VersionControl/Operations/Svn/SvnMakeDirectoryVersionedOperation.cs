/*
 * Turns a project directory into an SVN working copy of the requested branch line by checking it
 * out in place. It then stores the linked Sprintr project ID as a property on the directory when
 * one exists for the remote repository. A failed checkout is reported as a plain error, while SVN
 * exceptions from setting the property are converted through the exception handler.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Svn;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Operations.Svn
{
    [Utility.Service]
    internal class SvnMakeDirectoryVersionedOperation : IMakeProjectDirectoryVersionedOperation
    {
        private readonly ISvnConnector svnConnector;
        private readonly ISprintrConnector sprintrConnector;
        private readonly ISvnLocalClientFactory svnLocalClientFactory;
        private readonly ISvnExceptionHandler svnExceptionHandler;

        public (Type Interface, VersionControlSystem VersionControlSystem) Signature => (typeof(IMakeProjectDirectoryVersionedOperation), VersionControlSystem.Svn);

        public SvnMakeDirectoryVersionedOperation(ISvnConnector svnConnector, ISprintrConnector sprintrConnector, ISvnLocalClientFactory svnLocalClientFactory,
            ISvnExceptionHandler svnExceptionHandler)
        {
            this.svnConnector = svnConnector;
            this.sprintrConnector = sprintrConnector;
            this.svnLocalClientFactory = svnLocalClientFactory;
            this.svnExceptionHandler = svnExceptionHandler;
        }

        public Result<Nothing, VersionControlError> Execute(MakeDirectoryVersionedRequest request)
        {
            // Checkout signals failure by returning false rather than by throwing, so the error is
            // built here, and the property step is never reached because it needs a versioned
            // directory.
            if (!svnConnector.Checkout(request.RemoteRepository, request.BranchLine, request.ProjectDirectory))
            {
                return NewResult.Error<VersionControlError>(new VersionControlError("Failed to create the .svn directory."));
            }

            // A null result means no project is linked, which still counts as success once the
            // checkout is done.
            var sprintrProject = sprintrConnector.GetSprintrProject(request.RemoteRepository.RemoteUri);
            if (sprintrProject != null)
            {
                return SetProperty(request.ProjectDirectory, "mx:sprintr-project-id", sprintrProject.ProjectID);
            }

            return NewResult.Ok();
        }

        /// <summary>
        /// Each call creates and disposes its own local client; only SvnException is converted, so
        /// any other exception propagates to the caller.
        /// </summary>
        private Result<Nothing, VersionControlError> SetProperty(string projectDir, string propertyName, string propertyValue)
        {
            try
            {
                using var svnClient = svnLocalClientFactory.CreateLocalClient();
                svnClient.SetProperty(projectDir, propertyName, propertyValue);
                return NewResult.Ok();
            }
            catch (SharpSvn.SvnException ex)
            {
                return NewResult.Error(svnExceptionHandler.ConvertToVersionControlError(ex, "Failed to make directory SVN-versioned."));
            }
        }
    }
}
