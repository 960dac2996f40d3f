/*
 * Lists the conflicted files of a git repository and, as a side effect, marks the conflicts of
 * auto-mergeable files as resolved. The repository service supplies the conflicted paths. Each
 * path that MergeUtil judges auto-mergeable is passed to the mark-resolved action. The full list,
 * including the files just marked, is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Extensions;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions.Git;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{

    [Service]
    internal class GitGetConflictingFilesOperation : IGetConflictingFilesOperation
    {
        private readonly IGitMarkConflictAsResolvedAction markConflictAsResolvedAction;
        private readonly IGitVersionControlSystem system;
        private readonly IGitRepositoryService gitRepositoryService;

        public GitGetConflictingFilesOperation(IGitMarkConflictAsResolvedAction markConflictAsResolvedAction,
            IGitVersionControlSystem system, IGitRepositoryService gitRepositoryService)
        {
            this.system = system;
            this.gitRepositoryService = gitRepositoryService;
            this.markConflictAsResolvedAction = markConflictAsResolvedAction;
        }

        public Result<IReadOnlyList<string>, VersionControlError> Execute(string repositoryDirectory)
        {
            var conflictingFiles = this.gitRepositoryService.GetConflictingFiles(repositoryDirectory);
            if (conflictingFiles.IsError(out var error))
            {
                return error.AsResultOf("get conflicting files");
            }

            // The service result is copied into a new list, which is both filtered for marking and
            // returned to the caller.
            var files = new List<string>(conflictingFiles.OkValue);

            // Where filters lazily, so MergeUtil is asked about each file only as the loop reaches
            // it.
            foreach (var filePath in files.Where(filePath =>
                MergeUtil.IsAutoMergableFile(repositoryDirectory, filePath)))
            {
                // The action's return value is not read; this file stays in the returned list
                // either way.
                this.markConflictAsResolvedAction.Execute(repositoryDirectory, filePath, false);
            }

            return NewResult.Ok<IReadOnlyList<string>>(files);
        }

        public (Type, IVersionControlSystem) Signature =>
            (typeof(IGetConflictingFilesOperation), this.system);
    }

}
