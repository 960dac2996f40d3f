/*
 * Decides whether a path belongs to a Git-versioned project. LibGit2Sharp looks for a repository
 * starting at the path and searching upward. The project is accepted only when an .mpr file sits
 * in the folder that holds the discovered .git folder. Both failure cases come back as Result
 * failures with a message instead of exceptions.
 */
using System.IO;
using System.Linq;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.VersionControl.Operations.Git;
using LibGit2Sharp;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.NewStyle.Git {
	[ServiceAttribute]
	public class GitProjectVersioningInfoProvider : IGitProjectVersioningInfoProvider, IProjectVersioningInfoProvider {
		private readonly IOptionProvider optionProvider;
		private readonly IMarketRestrictions marketRestrictions;

		public GitProjectVersioningInfoProvider(IOptionProvider optionProvider, IMarketRestrictions marketRestrictions) {
			this.optionProvider = optionProvider;
			this.marketRestrictions = marketRestrictions;
		}

		public Result<ProjectVersioningInfo> TryGetInfo(string path) {
			var repositoryPath = Repository.Discover(path);
			if (repositoryPath == null) {
				return Result.Failure<ProjectVersioningInfo>("Could not find .git folder in the directory tree.");
			}

			// The .mpr search covers only this single parent folder, not its subfolders, so a
			// project file nested deeper is not found.
			var parent = new DirectoryInfo(repositoryPath).Parent.ThrowIfNull();
			var mprFiles = parent.EnumerateFiles("*.mpr");

			if (mprFiles.Any() == false) {
				return Result.Failure<ProjectVersioningInfo>("The project .mpr file must be in the same folder as the .git folder.");
			}

			return Result.Success(new ProjectVersioningInfo(VersionControlSystem.Git, false));
		}
	}
}
