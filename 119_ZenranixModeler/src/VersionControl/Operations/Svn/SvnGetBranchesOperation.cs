/*
 * Lists the branches of an SVN repository, with trunk first, and reports whether trunk has
 * content. Branch lines and their timestamps come from the connector, and the trunk entry is added
 * in front. Only a VersionControlException is turned into an error result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Svn;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Operations.Svn;

[Service]
internal class SvnGetBranchesOperation : IGetBranchesOperation
{
    private readonly ISvnConnector svnConnector;
    private readonly ISvnExceptionHandler svnExceptionHandler;

    public SvnGetBranchesOperation(ISvnConnector svnConnector, ISvnExceptionHandler svnExceptionHandler)
    {
        this.svnConnector = svnConnector;
        this.svnExceptionHandler = svnExceptionHandler;
    }

    public (Type, VersionControlSystem) Signature => (typeof(IGetBranchesOperation), VersionControlSystem.Svn);

    /// <summary>
    /// The request is passed as an in parameter, a read-only reference.
    /// </summary>
    public Result<GetBranchesResult, VersionControlError> Execute(in GetBranchesRequest request)
    {
        try
        {
            var trunk = SvnBranchFactory.TrunkInstance;

            // Trunk is added in front with DateTime.MinValue as its timestamp, so [(b1, t1)]
            // becomes [(trunk, MinValue), (b1, t1)] and trunk is the first entry even when there
            // are no branches.
            var branchesWithTimestamps = svnConnector.GetBranches(request.Repository).Select(b => (b.line, b.timestamp))
                                                         .Prepend((trunk, DateTime.MinValue))
                                                         .ToList();
            // The flag is true when the remote trunk directory is not empty, which costs one more
            // connector call after the branch listing.
            return NewResult.Ok(new GetBranchesResult(!svnConnector.IsRemoteDirectoryEmpty(request.Repository, trunk),
                                                      branchesWithTimestamps.AsReadOnly()));
        }
        catch (VersionControlException e)
        {
            return NewResult.Error(svnExceptionHandler.ConvertToVersionControlError(e));
        }
    }
}
