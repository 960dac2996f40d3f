/*
 * Reads and writes the zip package of a service description. Load extracts an archive into a new
 * temporary folder and loads each top-level file into FileContents, taking Version from
 * version.json, or 0 when that file is absent. Save writes version.json with MSD_VERSION, then
 * each FileContents entry. MsdParser then chooses how to read the contents by Version.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ionic.Zip;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.AppServices
{
    public class MsdFile : IMsdFile
    {
        public const int MSD_VERSION = 1;

        public int Version { get; private set; }

        public Dictionary<string, string> FileContents { get; set; }

        public MsdFile()
        {
            FileContents = new Dictionary<string, string>();
        }

        public IMsdFile Load(string packageFilePath)
        {
            // GetTempFileName creates an empty file with a unique name; deleting it and creating a
            // directory at that path gives a unique extraction folder.
            string tempFile = Path.GetTempFileName();
            File.Delete(tempFile);
            Directory.CreateDirectory(tempFile);
            try
            {
                using (ZipFile zip = ZipFile.Read(packageFilePath))
                {
                    foreach (ZipEntry entry in zip)
                    {
                        // Entries whose resolved path falls outside the extraction folder are not
                        // extracted.
                        if (IsInsideDirectory(tempFile, entry.FileName))
                        {
                            entry.Extract(tempFile);
                        }
                    }
                }

                FileContentsLoad(tempFile);
            }
            catch (BadReadException)
            {
                Log.Error("The selected file does not seem to be a valid Zenranix Service Description (.msd) file.");
            }

            return this;
        }

        public void Save(string packageFilePath)
        {
            if (string.IsNullOrEmpty(packageFilePath))
            {
                return;
            }

            if (File.Exists(packageFilePath))
            {
                File.Delete(packageFilePath);
            }

            using (ZipFile zip = new ZipFile(packageFilePath))
            {
                zip.AddEntry("version.json", SerializationHelper.Serialize(new MsdVersion(MSD_VERSION)));
                foreach (var fileContent in FileContents)
                {
                    zip.AddEntry(fileContent.Key, fileContent.Value);
                }

                zip.Save();
            }
        }

        private static bool IsInsideDirectory(string directory, string entryName)
        {
            // The appended separator keeps a sibling folder from matching by prefix: base tmp1
            // must not accept tmp12\a. The comparison ignores case.
            string basePath = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string targetPath = Path.GetFullPath(Path.Combine(directory, entryName));
            return targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        private void FileContentsLoad(string inputDirectory)
        {
            string versionFilepath = Path.Combine(inputDirectory, "version.json");
            if (!File.Exists(versionFilepath))
            {
                Version = 0;
            }
            else
            {
                string jsonVersion = File.ReadAllText(versionFilepath);
                Version = SerializationHelper.Deserialize<MsdVersion>(jsonVersion).Version;
            }
            FileContents.Clear();
            // Only files directly in the folder are read, version.json included, each keyed by its
            // bare file name.
            foreach (string file in Directory.GetFiles(inputDirectory))
            {
                FileContents.Add(Path.GetFileName(file), File.ReadAllText(file));
            }
        }
    }

    internal class MsdVersion
    {
        [UsedImplicitly]
        public int Version { get; set; }

        public MsdVersion(int version)
        {
            Version = version;
        }
    }
}
