using System;
using System.IO;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeGeneration
{
	/// <summary>
	/// Writes generated files through the file system; a file whose text is already the same is not
	/// rewritten, so its time stamp (and the Java build that watches it) stays as it is.
	/// </summary>
	[Service]
	internal sealed class FileUpdater : IFileUpdater
	{
		private readonly IFileSystem fileSystem;

		public FileUpdater(IFileSystem fileSystem)
		{
			this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
		}

		public void UpdateFile(string filePath, string contents)
		{
			if (fileSystem.FileExists(filePath) && fileSystem.ReadAllText(filePath) == contents)
				return;

			var directory = Path.GetDirectoryName(filePath);
			if (!string.IsNullOrEmpty(directory))
				fileSystem.CreateDirectory(directory);
			fileSystem.WriteAllText(filePath, contents);
		}
	}
}
