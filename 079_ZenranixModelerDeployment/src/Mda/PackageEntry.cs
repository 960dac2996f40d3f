/*
 * Pairs one top-level file or directory in the project's deployment directory with the top-level
 * name it takes in a package, and rejects invalid names when the pair is constructed.
 */
using System;
using System.IO;

namespace Zenranix.Modeler.Deployment.Mda
{
	public struct PackageEntry
	{
		public bool IsDirectory { get; }

		public string RelativeSourcePath { get; }

		public string PackagePath { get; }

		/// <summary>
		/// Both names must be non-empty, relative and a single segment. On Windows "lib" passes,
		/// while "lib\a.jar" or "C:\lib" throws.
		/// </summary>
		public PackageEntry(string relativeSourcePath, bool isDirectory, string packagePath)
		{
			if (string.IsNullOrEmpty(relativeSourcePath))
			{
				throw new Exception("Empty source path is not allowed");
			}

			if (Path.IsPathRooted(relativeSourcePath))
			{
				throw new Exception("Source path must be a relative toplevel directory or file in the project's deployment directory");
			}

			if (relativeSourcePath.Contains(Path.DirectorySeparatorChar))
			{
				throw new Exception("Only top-level directories and files are allowed to be supplied as package entries");
			}

			if (string.IsNullOrEmpty(packagePath))
			{
				throw new Exception("Empty package path is not allowed");
			}

			if (Path.IsPathRooted(packagePath))
			{
				throw new Exception("Only top-level directories and files are allowed to be added to the package");
			}

			if (packagePath.Contains(Path.DirectorySeparatorChar))
			{
				throw new Exception("Only top-level directories and files are allowed to be added to the package");
			}

			// Properties are assigned only after every check passes, so an entry built through
			// this constructor holds valid names.
			RelativeSourcePath = relativeSourcePath;
			IsDirectory = isDirectory;
			PackagePath = packagePath;
		}
	}
}
