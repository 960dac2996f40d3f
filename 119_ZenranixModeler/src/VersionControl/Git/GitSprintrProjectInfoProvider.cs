/*
 * Tells whether a directory holds a Sprintr project by looking for a Git remote with the
 * zenranix-git scheme. When it finds one, it reports the project id taken from that remote's fetch
 * URL.
 */
namespace Zenranix.Modeler.VersionControl.Git
{
    using System.Linq;
    using LibGit2Sharp;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.VersionControl.Operations.Results;

    /// <summary>
    /// Understands remote Zenranix Sprintr Git repositories as opposed to Subversion and local Git repositories.
    /// </summary>
    [Service]
    class GitSprintrProjectInfoProvider : Zenranix.Modeler.Sprintr.ISprintrProjectInfoProvider
    {
        readonly IGitRemoteResolver gitRemoteResolver;

        public GitSprintrProjectInfoProvider(IGitRemoteResolver gitRemoteResolver)
        {
            this.gitRemoteResolver = gitRemoteResolver;
        }

        public Utility.Result<SprintrProjectInfo> TryGetInfo(string projectDirectory)
        {
            // This check comes first, so a directory that is not a Git repository yields a failure
            // result before any repository is opened.
            if (!Repository.IsValid(projectDirectory))
            {
                return Utility.Result.Failure<SprintrProjectInfo>("Not a Git repository.");
            }

            // The repository is disposed when the block ends, including on the early failure
            // return.
            using (var repository = new Repository(projectDirectory))
            {
                // When several remotes qualify, only the first match is used.
                var zenranixDefinedRemote = repository.Network.Remotes.FirstOrDefault(gitRemoteResolver.IsGitTemporaryRemote);

                if (zenranixDefinedRemote == null)
                {
                    return Utility.Result.Failure<SprintrProjectInfo>("Not a Sprintr project.");
                }

                var projectId = gitRemoteResolver.GetProjectIdFromUrl(zenranixDefinedRemote.Url);
                return Utility.Result.Success(new SprintrProjectInfo(projectId));
            }
        }
    }
}
