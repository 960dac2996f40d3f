/*
 * Opens the Git repository in the project's directory, asks the action for conflict info, and,
 * when a conflict is found but either conflict file is missing on disk, has the save action write
 * the conflicting versions out before it returns the info.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Lambdas;
using Zenranix.Modeler.VersionControl.Actions;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
	[Service]
	internal class GitGetMprConflictInfoOperation : IGetMprConflictInfoOperation
	{
		private readonly IGitGetMprConflictInfoAction gitGetMprConflictInfoAction;
		private readonly IGitSaveConflictingMprsAction saveConflictingMprsAction;

		public GitGetMprConflictInfoOperation([NotNull] IGitGetMprConflictInfoAction gitGetMprConflictInfoAction, [NotNull] IGitSaveConflictingMprsAction saveConflictingMprsAction)
		{
			this.gitGetMprConflictInfoAction = gitGetMprConflictInfoAction;
			this.saveConflictingMprsAction = saveConflictingMprsAction;
		}

		public Result<MprConflictInfo> Execute(string projectFilePath)
		{
			// A path with no directory part yields null here.
			var projectDirectory = ObjectUtil.ThrowIfNull(Path.GetDirectoryName(projectFilePath));
			
			// The repository is disposed when the method returns, so it is open only for this
			// lookup.
			using var repository = new LibGit2Sharp.Repository(projectDirectory);
			var conflictInfoOpt = gitGetMprConflictInfoAction.Execute(repository, projectFilePath);

			if (conflictInfoOpt.TryGetValue(out var conflictInfo))
			{
				// The saved files are expected at the same paths, so the info found above is
				// returned unchanged.
				if (!File.Exists(conflictInfo.BaseFilePath) || !File.Exists(conflictInfo.HeadFilePath))
				{
					saveConflictingMprsAction.Execute(repository, projectFilePath, projectDirectory);
				}

				return Result.Success(conflictInfoOpt.Value);
			}

			// A missing conflict entry is reported as failure, not as an empty success.
			return Result.Failure<MprConflictInfo>("Unable to find conflicts.");
		}

		public (System.Type, VersionControlSystem) Signature => (typeof(IGetMprConflictInfoOperation), VersionControlSystem.Git);
	}
}
