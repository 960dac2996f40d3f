/*
 * Lists the tags of an open project's Git repository as a collection of RevTag values and wraps
 * any repository-service failure in a version control error. The operation is registered as a
 * service. Its Signature pairs the IGetTagsOperation interface type with the Git version control
 * system instance it was built with.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Extensions;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Service]
    internal class GitGetTagsOperation : IGetTagsOperation
    {
        private readonly IGitVersionControlSystem system;
        private readonly IGitReadNotesOperation gitReadNotesOperation;
        private readonly IGitRepositoryService gitRepositoryService;

        public GitGetTagsOperation(
            IGitVersionControlSystem system,
            IGitReadNotesOperation gitReadNotesOperation,
            IGitRepositoryService gitRepositoryService)
        {
            this.system = system;
            this.gitReadNotesOperation = gitReadNotesOperation;
            this.gitRepositoryService = gitRepositoryService;
        }

        public Result<ICollection<RevTag>, VersionControlError> Execute(GetTagsRequest request)
        {
            // A request without a project directory is treated as a caller error. It throws
            // instead of returning an error result, so callers must only invoke this operation
            // while an app is open.
            if (!request.ProjectDirectoryOption.HasValue)
            {
                throw new ArgumentException("This operation expects an open app.");
            }

            var tagsResult = gitRepositoryService.GetTags(request.ProjectDirectoryOption.Value);
            if (tagsResult.IsError(out var error))
            {
                // The repository error is converted through AsResultOf with the phrase "retrieve
                // tags", so the returned error names the action that failed.
                return error.AsResultOf("retrieve tags");
            }

            // ToList copies the tag sequence into a list here, so the caller receives a
            // materialized collection rather than a lazily evaluated sequence.
            return NewResult.Ok(tagsResult.OkValue.ToList() as ICollection<RevTag>);
        }

        public (Type, Api.IVersionControlSystem) Signature => (typeof(IGetTagsOperation), system);
    }
}
