/*
 * Builds conflict information for a project file. It opens the repository at the file's directory
 * and asks the conflict-info action for details. If the base or head copy named in that info is
 * missing on disk, it has the save action write the conflicting versions before returning. A file
 * without conflicts gives a failure result rather than an exception.
 */
using System;
using System.IO;
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
	[Service]
	internal class GitGetFileConflictInfoOperation : IGetFileConflictInfoOperation
	{
		private readonly IGitGetFileConflictInfoAction gitGetFileConflictInfoAction;
		private readonly IGitSaveConflictingMprsAction saveConflictingMprsAction;

		private readonly IGitVersionControlSystem system;

		public GitGetFileConflictInfoOperation(IGitGetFileConflictInfoAction gitGetFileConflictInfoAction, IGitSaveConflictingMprsAction saveConflictingMprsAction, IGitVersionControlSystem system)
		{
			this.system = system;
			this.gitGetFileConflictInfoAction = gitGetFileConflictInfoAction;
			this.saveConflictingMprsAction = saveConflictingMprsAction;
		}

		public Result<FileConflictInfo> Execute(string projectFilePath)
		{
			// A path with no directory part yields null here and stops at ThrowIfNull.
			var projectDir = Path.GetDirectoryName(projectFilePath).ThrowIfNull();

			// The Repository constructor does not search upward, so the project file's directory
			// must be the working directory or the .git folder itself.
			using (var repo = new Repository(projectDir))
			{
				Option<FileConflictInfo> conflictInfoOption = gitGetFileConflictInfoAction.Execute(repo, projectFilePath);

				if (conflictInfoOption.TryGetValue(out FileConflictInfo conflictInfo))
				{
					// The info is not re-read after saving, so the returned paths are the ones the
					// action reported before the save.
					if (!File.Exists(conflictInfo.BaseFilePath) || !File.Exists(conflictInfo.HeadFilePath))
					{
						saveConflictingMprsAction.Execute(projectFilePath);
					}
					return Result.Success(conflictInfoOption.Value);
				}

				return Result.Failure<FileConflictInfo>("Unable to find conflicts.");
			}
		}

		public (Type, Api.IVersionControlSystem) Signature => (typeof(IGetFileConflictInfoOperation), system);
	}
}
