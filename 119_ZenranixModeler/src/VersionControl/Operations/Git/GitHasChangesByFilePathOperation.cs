/*
 * Tells whether one file differs from its committed state by locating the repository above the
 * file and asking for the status of that single path.
 */
using System;
using LibGit2Sharp;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
	[Service]
	internal class GitHasChangesByFilePathOperation : IHasChangesByFilePathOperation
	{
		public Result<bool> Execute(string filePath)
		{
			// Discover walks up from the file and returns the repository's .git path, or null when
			// none is found, which ThrowIfNull turns into a throw.
			var projectDirectory = Repository.Discover(filePath).ThrowIfNull();
			var relativeFilePath = GitUtils.GetRelativeFilePath(filePath, projectDirectory);

			using (var repo = new Repository(projectDirectory))
			{
				StatusOptions statusOptions = new StatusOptions
				{
					PathSpec = new[]{ relativeFilePath },
					IncludeUnaltered = false,
				};

				// With unaltered entries left out, IsDirty is true only when the single path has
				// some change, such as being modified, staged or untracked.
				return Result.Success(repo.RetrieveStatus(statusOptions).IsDirty);
			}
		}

		public (Type, VersionControlSystem) Signature => (typeof(IHasChangesByFilePathOperation), VersionControlSystem.Git);
	}
}
