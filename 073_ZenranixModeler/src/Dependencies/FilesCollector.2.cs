/*
 * Service that gathers every file under a directory, including all subdirectories, as paths
 * relative to the project directory. The list-filling overload does the work, and the other
 * overload wraps it and returns a new list.
 */
using System.Collections.Generic;
using System.IO;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Dependencies
{
	[Service]
	public class FilesCollector : IFilesCollector
	{
		public IEnumerable<string> CollectFiles(string directory, string projectDir)
		{
			var fileList = new List<string>();
			CollectFiles(directory, fileList, projectDir);
			return fileList;
		}

		public void CollectFiles(string directory, List<string> files, string projectDir)
		{
			// A missing directory leaves the list unchanged instead of throwing.
			if (Directory.Exists(directory))
			{
				foreach (var file in Directory.GetFiles(directory, "*", SearchOption.AllDirectories))
				{
					files.Add(file.ToRelativePath(projectDir));
				}
			}
		}
	}
}
