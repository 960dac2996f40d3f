/*
 * Checks whether a path lies inside a Git working tree whose root folder holds a project .mpr
 * file, and returns Git versioning info or a failure message. The folder above the discovered .git
 * folder is treated as the project root. Only that folder is searched for .mpr files, not its
 * subfolders, so a project kept deeper in the repository is refused.
 */
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;
using System.IO;
using System.Linq;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
	[Service]
	public class GitProjectVersioningInfoProvider : IGitProjectVersioningInfoProvider
	{
		private readonly IOptionProvider optionProvider;
		private readonly IMarketRestrictions marketRestrictions;
		
		
		public GitProjectVersioningInfoProvider(IOptionProvider optionProvider, IMarketRestrictions marketRestrictions)
		{
			this.optionProvider = optionProvider;
			this.marketRestrictions = marketRestrictions;
		}

		public Zenranix.Modeler.Utility.Result<ProjectVersioningInfo> TryGetInfo(string path)
		{
			// Repository.Discover searches upward from the given path for a repository and returns
			// null when none is found.
			var repoDir = Repository.Discover(path);
			if (repoDir == null)
			{
				return Utility.Result.Failure<ProjectVersioningInfo>("Could not find .git folder in the directory tree.");
			}
			
			var repo = new DirectoryInfo(repoDir).Parent.ThrowIfNull();

			if (!repo.EnumerateFiles("*.mpr").Any())
			{
				return Utility.Result.Failure<ProjectVersioningInfo>("The project .mpr file must be in the same folder as the .git folder.");
			}
			
			var result =  Utility.Result.Success(new ProjectVersioningInfo(VersionControlSystem.Git, false));
			return result;
		}
	}
}
