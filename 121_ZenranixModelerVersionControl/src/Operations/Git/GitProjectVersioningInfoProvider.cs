/*
 * Decides whether a path belongs to a Git-versioned project. It locates the repository's .git
 * folder and then requires an .mpr file directly in the folder that contains it. Both checks
 * report their failure as a message instead of throwing.
 */
using System.IO;
using System.Linq;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Git;
using LibGit2Sharp;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Service]
    public class GitProjectVersioningInfoProvider : IGitProjectVersioningInfoProvider
    {
        private readonly IGitVersionControlSystem system;

        public GitProjectVersioningInfoProvider(IGitVersionControlSystem system)
        {
            this.system = system;
        }

        public Result<ProjectVersioningInfo> TryGetInfo(string path)
        {
            // Repository.Discover searches from the given path upward through parent directories
            // for a Git directory, and returns null when none is found.
            var gitPath = LibGit2Sharp.Repository.Discover(path);
            if (gitPath == null)
            {
                return Result.Failure<ProjectVersioningInfo>("Could not find .git folder in the directory tree.");
            }

            // The parent of the discovered .git path is the repository's working folder. Only the
            // top level of that folder is searched for *.mpr, so an .mpr file in a subfolder does
            // not count.
            var mprDirectory = Utility.ObjectUtil.ThrowIfNull(new DirectoryInfo(gitPath).Parent);
            if (!mprDirectory.EnumerateFiles("*.mpr").Any())
            {
                return Result.Failure<ProjectVersioningInfo>("The project .mpr file must be in the same folder as the .git folder.");
            }

            // Any number of .mpr files, from one upward, is accepted. The info is created with the
            // Git system and both flags set to false.
            return Result.Success(new ProjectVersioningInfo(system, false, false));
        }
    }
}
