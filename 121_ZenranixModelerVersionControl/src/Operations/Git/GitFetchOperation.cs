/*
 * Fetches a git project by passing the directory and the auto-fetch flag straight to the fetch
 * action, then converting that result with Map into the version-control error shape the fetch
 * operation interface returns.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{

    [Service]
    internal class GitFetchOperation : IFetchOperation
    {
        private readonly IGitFetchAction gitFetchAction;
        private readonly IGitVersionControlSystem system;

        public GitFetchOperation(IGitFetchAction gitFetchAction, IGitVersionControlSystem system)
        {
            this.system = system;
            this.gitFetchAction = gitFetchAction;
        }

        public (Type, IVersionControlSystem) Signature => (typeof(IFetchOperation), system);

        /// <summary>
        /// isAutoFetch defaults to false, so a caller that omits it requests an ordinary fetch.
        /// </summary>
        public Result<Nothing, VersionControlError> Execute(string projectDirectory, bool isAutoFetch = false) =>
            this.gitFetchAction.Execute(projectDirectory, isAutoFetch).Map();
    }

}
