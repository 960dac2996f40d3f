/*
 * Reads a git branch's commit history through the repository service and returns the commits as a
 * list. The start and end revisions in the request are narrowed to hash revisions before the
 * query. A service failure is wrapped with a short description of the step that failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Extensions;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using static Zenranix.Modeler.VersionControl.Api.Revision;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{

    [Service]
    internal class GitGetCommitHistoryOperation : IGetCommitHistoryOperation
    {
        private readonly IGitVersionControlSystem system;
        private readonly IGitRepositoryService gitRepositoryService;

        public GitGetCommitHistoryOperation(IGitVersionControlSystem system, IShowDetailsOperation showDetailsOperation, IGitRemoteResolver gitRemoteResolver, ILogManager logManager, IGitRepositoryService gitRepositoryService)
        {
            this.system = system;
            this.gitRepositoryService = gitRepositoryService;
        }

        public Result<IList<ICommitInfo>, VersionControlError> Execute(CommitHistoryRequest request)
        {
            // The as cast turns a start commit that is not a HashRevision into null before it is
            // wrapped.
            var startCommit = Option.From(request.StartCommit as HashRevision);
            // The end commit is already optional; Select applies the same cast to its value, so a
            // non-hash end revision also becomes null inside the option.
            var endCommit = request.EndCommit.Select(r => r as HashRevision);

            // ProjectDirectory is read through Value, so the request must carry a directory at
            // this point.
            var historyResult = gitRepositoryService.GetBranchHistory(request.ProjectDirectory.Value, request.Branch, startCommit, endCommit, request.MaxCommits, request.UnitIds);
            if (historyResult.IsError(out var error))
            {
                return error.AsResultOf("get branch history");
            }

            // Only the commits from the history result are kept, copied into a new list.
            return NewResult.Ok<IList<ICommitInfo>>(historyResult.OkValue.Commits.ToList());
        }

        public (Type, IVersionControlSystem) Signature => (typeof(IGetCommitHistoryOperation), this.system);
    }

}
