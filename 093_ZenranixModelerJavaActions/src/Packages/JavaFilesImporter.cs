/*
 * Restores a Java action's source file from a package. It takes the "source.java" entry written by
 * the exporter and extracts it to the action's absolute path, creating the directory first.
 * Documents that are not Java actions, and packages without that entry, are skipped. An existing
 * file is replaced only when the user answers yes in a question dialog.
 */
using System;
using System.IO;
using Ionic.Zip;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.JavaActions.Packages
{
	[Service]
	class JavaFilesImporter : IPackageFilesImporter
	{
		[NotNull] private readonly IFileSystem fileSystem;

		public JavaFilesImporter([NotNull] IFileSystem fileSystem)
		{
			if (fileSystem == null)
				throw new ArgumentNullException("fileSystem");
			
			this.fileSystem = fileSystem;
		}

		public void ImportFiles(INamedDocument document, ZipFile zipFile)
		{
			var javaAction = document as JavaAction;
			if (javaAction == null)
				return;

			var zipEntry = zipFile[JavaFilesExporter.JAVA_SOURCE_FILE_NAME];
			if (zipEntry == null)
				return;

			string absoluteFilePath = javaAction.GetAbsoluteFilePath();
			if (File.Exists(absoluteFilePath))
			{
				// If the user declines, the existing file is kept and nothing is extracted.
				if (!ShouldOverwrite(absoluteFilePath))
					return;
			}

			var directoryPath = Path.GetDirectoryName(absoluteFilePath);
			fileSystem.CreateDirectory(directoryPath);

			// The using block disposes the stream after extraction, which closes the new file.
			using (var fileStream = fileSystem.OpenNewFileForWriting(absoluteFilePath))
				zipEntry.Extract(fileStream);
		}

		static bool ShouldOverwrite(string filePath)
		{
			return Dialogs.AskQuestion(string.Format(
				"The file '{0}' already exists. Do you want to overwrite it?", filePath));
		}
	}
}
