/*
 * Fetches from the remote for the project's repository by opening it and handing it to the fetch
 * action. The repository is disposed once the action returns.
 */
using System;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Service]
    class GitFetchOperation : IFetchOperation
    {
        private readonly IGitFetchAction gitFetchAction;
        public GitFetchOperation(IGitFetchAction gitFetchAction)
        {
            this.gitFetchAction = gitFetchAction;
        }

        public Result<Nothing, VersionControlError> Execute(string projectDirectory)
        {
            using (var repo = new Repository(projectDirectory))
            {
                // The action's result goes through Map so it fits this operation's return type.
                return gitFetchAction.Execute(repo).Map();
            }
        }

        /// <summary>
        /// Pairs the fetch operation interface with the GIT system value.
        /// </summary>
        public (Type signatureType, Modeler.Core.VersionControl.VersionControlSystem vcsType) Signature => (typeof(IFetchOperation), Modeler.Core.VersionControl.VersionControlSystem.GIT);
    }
}
