/*
 * Downloads a project from an SVN repository into a local directory at a requested revision, using
 * an SVN export. A client is created for the repository's remote URI and exports the branch URI
 * computed from the repository and branch. An SvnException becomes a version control error with a
 * fixed message; other exceptions propagate.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using SharpSvn;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Operations.Svn;

[Service]
internal class SvnExportOperation : IExportOperation
{
    private readonly ISvnExceptionHandler svnExceptionHandler;
    private readonly ISvnClientFactory svnClientFactory;

    public SvnExportOperation(ISvnExceptionHandler svnExceptionHandler, ISvnClientFactory svnClientFactory)
    {
        this.svnExceptionHandler = svnExceptionHandler;
        this.svnClientFactory = svnClientFactory;
    }

    public (Type, VersionControlSystem) Signature => (typeof(IExportOperation), VersionControlSystem.Svn);

    public Result<Nothing, VersionControlError> Execute(ExportRequest request)
    {
        try
        {
            // The client is created from the repository's remote URI held in branchUri, while the
            // export itself targets projectUri.
            var branchUri = request.Repository.RemoteUri;
            var projectUri = SvnUtil.GetBranchUri(request.Repository, request.Branch);
            var svnExportArgs = new SvnExportArgs
            {
                Revision = request.Revision.ToSvnRevision()
            };

            using ISvnClient client = svnClientFactory.CreateClientFromUri(branchUri);
            // The using declaration disposes the client when the method exits, whether the export
            // returns or throws.
            client.Export(new SvnUriTarget(projectUri), request.ExportDirectory, svnExportArgs);
            return NewResult.Ok();
        }
        catch (SvnException e)
        {
            return NewResult.Error(svnExceptionHandler.ConvertToVersionControlError(e, "An error occurred while downloading the project."));
        }
    }
}
