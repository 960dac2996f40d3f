/*
 * Reads and writes MSD packages, which are zip archives whose entries are kept as text keyed by
 * file name. Load unpacks into a fresh temporary folder, reads the version from version.json (0
 * when absent) and loads each top-level file. Save writes a version entry with the latest version,
 * followed by the stored contents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ionic.Zip;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration;

namespace Zenranix.Modeler.Integration
{
	public class MsdFile : IMsdFile
	{
		public const int MSD_LATEST_VERSION = 1;

		public int Version { get; private set; }

		public Dictionary<string, string> FileContents { get; set; }

		public MsdFile()
		{
			FileContents = new Dictionary<string, string>();
		}

		public bool Load(string packageFilePath)
		{
			// A temporary file name becomes a unique empty directory: the file is deleted and a
			// folder is created at that path.
			string inputDirectory = Path.GetTempFileName();
			File.Delete(inputDirectory);
			Directory.CreateDirectory(inputDirectory);
			try
			{
				using (ZipFile zip = ZipFile.Read(packageFilePath))
				{
					string basePath = Path.GetFullPath(inputDirectory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
					foreach (ZipEntry entry in zip)
					{
						string targetPath = Path.GetFullPath(Path.Combine(inputDirectory, entry.FileName));
						// Entries whose path would resolve outside the temporary folder, for
						// example through .. segments, are skipped rather than extracted.
						if (!targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
							continue;
						entry.Extract(inputDirectory);
					}
				}

				FileContentsLoad(inputDirectory);
			}
			catch (ZipException)
			{
				// Only zip format errors turn into false; other exceptions, such as file access
				// errors, still propagate.
				Log.Error("The selected file does not seem to be a valid Zenranix Service Description (.msd) file.");
				return false;
			}

			return true;
		}

		public void Save(string packageFilePath)
		{
			if (string.IsNullOrEmpty(packageFilePath))
				return;

			if (File.Exists(packageFilePath))
				File.Delete(packageFilePath);

			using (ZipFile zip = new ZipFile(packageFilePath))
			{
				// The version entry is always written as the latest version; a "version.json" key
				// in FileContents, as Load reads one, is left out so it does not clash with it.
				zip.AddEntry("version.json", SerializationHelper.Serialize(new MsdVersion(null, MSD_LATEST_VERSION)));
				foreach (var fileContent in FileContents)
				{
					if (fileContent.Key != "version.json")
						zip.AddEntry(fileContent.Key, fileContent.Value);
				}

				zip.Save();
			}
		}

		private void FileContentsLoad(string inputDirectory)
		{
			string versionFile = Path.Combine(inputDirectory, "version.json");
			if (!File.Exists(versionFile))
			{
				Version = 0;
			}
			else
			{
				string versionFileContents = File.ReadAllText(versionFile);
				var msdVersion = SerializationHelper.Deserialize<MsdVersion>(versionFileContents);
				Version = msdVersion.Version;
			}

			FileContents.Clear();
			foreach (var file in Directory.GetFiles(inputDirectory))
			{
				// Only files directly in the folder are read; entries extracted into subfolders
				// stay out of FileContents.
				FileContents.Add(Path.GetFileName(file), File.ReadAllText(file));
			}
		}
	}
}
