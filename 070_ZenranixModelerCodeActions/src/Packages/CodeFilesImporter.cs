/*
 * Restores a code action's source file from a package zip. It looks up the entry under the name
 * the exporter used, creates the target directory and extracts the entry to the action's absolute
 * path. Non-code-action documents and packages without the entry are skipped.
 */
using System.IO;
using Ionic.Zip;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions.Packages
{
	[Modeler.Utility.Service]
	public class CodeFilesImporter : IPackageFilesImporter
	{
		private readonly IFileSystem fileSystem;

		private readonly IDialogs dialogs;

		public CodeFilesImporter(IFileSystem fileSystem, IDialogs dialogs)
		{
			this.fileSystem = fileSystem;
			this.dialogs = dialogs;
		}

		public void ImportFiles(INamedDocument document, ZipFile zipFile)
		{
			CodeAction codeAction = document as CodeAction;
			if (codeAction == null)
			{
				return;
			}
			ZipEntry zipEntry = zipFile[CodeFilesExporter.GetSourceFileName(codeAction)];
			if (zipEntry == null)
			{
				return;
			}
			string absoluteFilePath = codeAction.GetAbsoluteFilePath(null, null);
			// The user is asked only when a file already exists there; declining leaves that file
			// untouched and imports nothing for this document.
			if (File.Exists(absoluteFilePath) && !ShouldOverwrite(filePath: absoluteFilePath))
			{
				return;
			}
			string directoryName = Path.GetDirectoryName(absoluteFilePath);
			fileSystem.CreateDirectory(directoryName);
			using (Stream output = fileSystem.OpenNewFileForWriting(absoluteFilePath))
			{
				zipEntry.Extract(output);
			}
		}

		private bool ShouldOverwrite(string filePath)
		{
			return dialogs.AskQuestion("The file '" + filePath + "' already exists. Do you want to overwrite it?");
		}
	}
}
