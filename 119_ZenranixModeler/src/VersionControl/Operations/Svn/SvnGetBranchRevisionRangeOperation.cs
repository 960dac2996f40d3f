/*
 * Reports the first and last revision of a revision line in a repository. Two separate connector
 * calls return the first and the last commit, and only their Revision values go into the result.
 * Nothing is caught here, so any exception from the connector reaches the caller instead of
 * becoming an error result.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Svn;
using SharpSvn;
using static Zenranix.Modeler.VersionControl.SvnRevisionExtensions;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Operations.Svn;

[Service]
internal class SvnGetBranchRevisionRangeOperation : IGetBranchRevisionRangeOperation
{
    private readonly ISvnConnector svnConnector;

    public SvnGetBranchRevisionRangeOperation(ISvnConnector svnConnector)
    {
        this.svnConnector = svnConnector;
    }

    public (Type, VersionControlSystem) Signature => (typeof(IGetBranchRevisionRangeOperation), VersionControlSystem.Svn);

    public Result<BranchRevisionRangeResult, VersionControlError> Execute(GetBranchRevisionRangeRequest request)
    {
        // The two calls are independent, so the repository can change between them; each call
        // gives one end of the range.
        var firstCommit = svnConnector.GetFirstCommit(request.Repository, request.RevLine);
        var lastCommit = svnConnector.GetLastCommit(request.Repository, request.RevLine);
        return NewResult.Ok(new BranchRevisionRangeResult(firstCommit.Revision, lastCommit.Revision));
    }
}
