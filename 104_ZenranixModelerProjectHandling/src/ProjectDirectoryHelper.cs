using System;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.ProjectHandling
{
	/// <summary>
	/// Suggests and checks the directory of a new or downloaded project: a new project goes into an
	/// empty directory that is not under version control.
	/// </summary>
	[Service]
	internal class ProjectDirectoryHelper : IProjectDirectoryHelper
	{
		private readonly IFileSystem fileSystem;
		private readonly IEnumerable<IProjectVersioningInfoProvider> projectVersioningInfoProviders;

		// Each version-control system has its provider ([RegisterAll]): the directory is versioned when any knows it.
		public ProjectDirectoryHelper(IFileSystem fileSystem, IEnumerable<IProjectVersioningInfoProvider> projectVersioningInfoProviders)
		{
			this.fileSystem = fileSystem;
			this.projectVersioningInfoProviders = projectVersioningInfoProviders;
		}

		public string GetUniqueProjectDirectory(string projectsDirectory, string projectName)
		{
			var saneProjectName = MakeValidFileName(string.IsNullOrEmpty(projectName) ? "Project" : projectName);

			var directory = Path.Combine(projectsDirectory, saneProjectName);
			var counter = 2;
			// Empty existing folders are reused; for "Shop" taken, tries "Shop_2", then "Shop_3",
			// and so on.
			while (fileSystem.DirectoryExists(directory) && !fileSystem.IsDirectoryEmpty(directory))
			{
				directory = Path.Combine(projectsDirectory, saneProjectName + "_" + counter++);
			}

			return directory;
		}

		/// <summary>
		/// A directory that does not exist yet is fine: it is created when the project is.
		/// </summary>
		public Result ValidateProjectDirectory(string projectDirectory)
		{
			if (!fileSystem.DirectoryExists(projectDirectory))
				return Result.Success();

			if (!fileSystem.IsDirectoryEmpty(projectDirectory))
				return Result.Failure("The directory '{0}' is not empty. Please select an empty directory.", projectDirectory);

			if (projectVersioningInfoProviders.Any(provider => provider.TryGetInfo(projectDirectory).Successful))
				return Result.Failure("The directory '{0}' is under version control. Please select another directory.", projectDirectory);

			return Result.Success();
		}

		/// <summary>
		/// A valid path is absolute and holds no character a path or file name may not hold.
		/// </summary>
		public Result IsValidPath(string path)
		{
			if (string.IsNullOrWhiteSpace(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || !Path.IsPathRooted(path))
				return Result.Failure("The project directory is not a valid path.");

			var root = Path.GetPathRoot(path);
			var parts = path.Substring(root.Length).Split(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
			return parts.All(FileSystemUtil.IsValidFileName)
				? Result.Success()
				: Result.Failure("The project directory is not a valid path.");
		}

		/// <summary>
		/// Every character a file name may not hold becomes an underscore, so "A/B" gives "A_B".
		/// </summary>
		private static string MakeValidFileName(string name)
		{
			var invalidChars = Path.GetInvalidFileNameChars();
			return new string(name.Select(c => invalidChars.Contains(c) ? '_' : c).ToArray());
		}
	}
}
