/*
 * Unpacks a project package into a folder the user picks and returns the path of the single
 * project file found there. The folder must be empty. Extraction runs under a cancellable progress
 * display, entries whose paths would land outside the folder are skipped, and extraction failures
 * become a VersionSelectorException with a readable message.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Ionic.Zip;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.VersionSelector
{
	[Service]
	internal class MpkHandler : IMpkHandler
	{
		private readonly IFileSystem fileSystem;

		public MpkHandler(IFileSystem fileSystem)
		{
			this.fileSystem = fileSystem;
		}
		public string ExtractMpr(string packageFilePath)
		{
			var folderBrowser = new FolderBrowserDialog { ShowNewFolderButton = true, Description = "Choose a directory where the project package will be extracted. This directory will directly contain all the project files." };
			// The dialog opens in the package's own folder; ThrowIfNull guards against a path that
			// has no parent directory.
			folderBrowser.SelectedPath = new FileInfo(packageFilePath).Directory.ThrowIfNull().FullName;
			if (folderBrowser.ShowDialog() == DialogResult.OK)
			{
				var extractionDirectory = folderBrowser.SelectedPath;
				if (!fileSystem.IsDirectoryEmpty(extractionDirectory))
					throw new VersionSelectorException($"The directory '{extractionDirectory}' is not empty. Please select an empty directory to extract the project package.");
				if (UnzipMpk(packageFilePath, extractionDirectory))
					return FindMpr(extractionDirectory);
			}
			// Null means the user cancelled the folder dialog or the unzip step returned false.
			return null;
		}

		private static string FindMpr(string baseDirectory)
		{
			// Only the top level of the target folder is searched, so a project file inside a
			// subfolder of the package is not found.
			var files = Directory.GetFiles(baseDirectory, "*.mpr");
			if (files.Length == 1)
				return files[0];
			if (files.Length == 0)
				throw new VersionSelectorException("There is no Zenranix project file (.mpr) in the package.");
			if (files.Length > 1)
				throw new VersionSelectorException("There is more than one Zenranix project file (.mpr) in the package.");
			return null;
		}

		private static bool UnzipMpk(string packageFilePath, string baseDirectory)
		{
			try
			{
				return ProgressUtil.Do(true, true, info =>
				{
					info.ReportMessage($"Extracting {Path.GetFileName(packageFilePath)}...");
					var zipFile = new ZipFile(packageFilePath);
					var i = 0;
					var count = zipFile.Count;
					foreach (var entry in zipFile)
					{
						// The PathUtil.IsInRootPath call checks whether the extracted file actually would be extracted in the correct folder and cannot use a path transition as in: MyFolder/../../CorruptedFolder/VirusFile.dll .
						if (PathUtil.IsInRootPath(Path.Combine(baseDirectory, entry.FileName), baseDirectory))
							entry.Extract(baseDirectory);
						// Skipped entries still count toward progress, so the bar reaches count.
						// Cancellation is checked after each entry, so earlier entries stay
						// extracted.
						info.ReportProgress(++i, count);
						info.ThrowIfCancellationRequested();
					}
				});
			}
			catch (ProgressException ex)
			{
				var innerExtractingException = ex.InnerException as ZipException;
				string errorMessage;
				// A read error under the zip exception means the file is not a valid archive.
				// Otherwise the generic message is used, with the zip message appended if there is
				// one and a trailing period ensured.
				if ((innerExtractingException?.InnerException) is BadReadException)
				{
					errorMessage = $"The selected file {packageFilePath} is not a Zenranix project package.";
				}
				else
				{
					errorMessage = $"Unable to extract the selected project package '{packageFilePath}'.";
					if (innerExtractingException != null)
						errorMessage += Environment.NewLine + Environment.NewLine + innerExtractingException.Message + (innerExtractingException.Message.EndsWith(".") ? "" : ".");
				}
				throw new VersionSelectorException(errorMessage, innerExtractingException ?? ex.InnerException);
			}
		}
	}
}
