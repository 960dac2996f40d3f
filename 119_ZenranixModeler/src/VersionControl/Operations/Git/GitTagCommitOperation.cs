/*
 * Creates a tag on a given commit and pushes it to the remote, leaving no tags in the local
 * repository afterwards. Execute checks that the commit's revision is a Git hash and removes every
 * local tag. CreateTag then applies the new tag, pushes only that tag's ref and deletes it locally
 * whatever the push result. The push result is returned unchanged, and LibGit2Sharp exceptions
 * become VersionControlError values.
 */
using System;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using LibGit2Sharp;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using static Zenranix.Modeler.VersionControl.Api.Revision;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Utility.Service]
    internal class GitTagCommitOperation :
        ITagCommitOperation
    {
        private readonly IGitPushAction gitPushAction;
        private readonly IGitExceptionHandler gitExceptionHandler;

        private readonly IGitVersionControlSystem system;

        public GitTagCommitOperation(IGitPushAction gitPushAction, IGitExceptionHandler gitExceptionHandler, IGitVersionControlSystem system)
        {
            this.system = system;
            this.gitPushAction = gitPushAction;
            this.gitExceptionHandler = gitExceptionHandler;
        }

        public Result<Nothing, VersionControlError> Execute(TagCommitRequest request)
        {
            try
            {
                using (var repo = new Repository(request.ProjectDirectory))
                {
                    if (!(request.Commit.Revision is HashRevision revision))
                    {
                        // An ArgumentException is not a LibGit2SharpException, so it passes the
                        // catch below and reaches the caller.
                        throw new ArgumentException("This operation expects a git project.");
                    }

                    this.ClearLocalTags(repo);
                    return this.CreateTag(repo, request.TagName, revision.Hash);
                }
            }
            catch (LibGit2SharpException e)
            {
                var error = this.gitExceptionHandler.HandleException(e, "Failed to tag commit.", Option.None);
                return NewResult.Error(error);
            }
        }

        private void ClearLocalTags(Repository repo)
        {
            // Removing all local tags first keeps ApplyTag from meeting an existing local tag with
            // the same name.
            repo.Tags.ForEach(t => repo.Tags.Remove(t));
        }

        private Result<Nothing, VersionControlError> CreateTag(Repository repo, string tagName, string commitHash)
        {
            repo.ApplyTag(tagName, commitHash);

            var refName = $"refs/tags/{tagName}";
            // For tagName "v1.0" the refspec is "refs/tags/v1.0:refs/tags/v1.0", which pushes the
            // local tag to the same name on the remote.
            var refSpec = $"{refName}:{refName}";

            var result = this.gitPushAction.Execute(repo.Info.WorkingDirectory, new[] { refSpec });

            // The tag is removed locally even when the push failed, so no tag is left behind in
            // the repository.
            repo.Tags.Remove(tagName);

            return result;
        }

        public (Type, Api.IVersionControlSystem) Signature => (typeof(ITagCommitOperation), system);
    }
}
