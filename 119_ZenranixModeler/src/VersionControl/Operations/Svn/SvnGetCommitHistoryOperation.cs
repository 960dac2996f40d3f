/*
 * Reads the commit history of a branch line in an SVN repository, with optional end commit,
 * maximum count and filter. The request's end commit is turned into an exclusive bound before the
 * connector call: one is added to a numeric revision. Unset options reach the connector as their
 * default values, and a VersionControlException becomes an error result.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Svn;
using static Zenranix.Modeler.Utility.OptionUtil;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Operations.Svn;

[Service]
internal class SvnGetCommitHistoryOperation : IGetCommitHistoryOperation
{
    private readonly ISvnConnector svnConnector;
    private readonly ISvnExceptionHandler svnExceptionHandler;

    public SvnGetCommitHistoryOperation(ISvnConnector svnConnector, ISvnExceptionHandler svnExceptionHandler)
    {
        this.svnConnector = svnConnector;
        this.svnExceptionHandler = svnExceptionHandler;
    }

    public (Type, VersionControlSystem) Signature => (typeof(IGetCommitHistoryOperation), VersionControlSystem.Svn);

    public Result<IList<ICommitInfo>, VersionControlError> Execute(CommitHistoryRequest request)
    {
        // Select maps only a present value, so an absent end commit stays absent. End r42 becomes
        // r43, and a revision that is not a number passes through unchanged.
        var exclusiveEndCommit = Select(request.EndCommit, endRev => {
            if (endRev.IsNum(out long realRevision))
            {
                return Revision.Num(realRevision + 1);
            }

            return endRev;
        });

        try
        {
            // ValueOrDefault passes the default value for each option the request leaves unset.
            return NewResult.Ok(
                svnConnector.GetCommitHistory(
                    request.Repository,
                    request.BranchLine,
                    request.MaxCommits.ValueOrDefault(),
                    request.StartCommit,
                    exclusiveEndCommit.ValueOrDefault(),
                    request.CommitFilter.ValueOrDefault()));
        }
        catch (VersionControlException e)
        {
            return NewResult.Error(svnExceptionHandler.ConvertToVersionControlError(e));
        }
    }
}
