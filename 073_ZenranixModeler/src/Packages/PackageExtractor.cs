/*
 * Writes selected entries of a package archive to disk through IFileSystem. Extract maps every
 * requested path and every archive entry to an absolute target with the same function. It writes
 * out any entry whose target begins with a requested target and stays inside the base directory.
 * ExtractProjectFile copies one named entry and reports problems as a Result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ionic.Zip;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Packages
{
    [Service]
    internal class PackageExtractor : IPackageExtractor
    {
        private readonly IFileSystem fileSystem;

        public PackageExtractor(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
        }

        public void Extract(ZipFile zipFile, IEnumerable<string> files, string destinationPath)
        {
            // The destination serves both as the base directory and as the root each archive path
            // is appended to.
            Extract(zipFile, files, destinationPath, fp => Path.Combine(destinationPath, fp));
        }

        public void Extract(ZipFile zipFile, IEnumerable<string> files, string baseDirectory, Func<string, string> getUpdatedFilePath)
        {
            // Targets of the requested paths, normalized so they can be compared as prefixes with
            // entry targets.
            List<string> source = files.Select(file => Path.GetFullPath(getUpdatedFilePath.Invoke(file))).ToList();

            foreach (ZipEntry zipEntry in zipFile.Entries)
            {
                string entryFullPath = Path.GetFullPath(getUpdatedFilePath.Invoke(zipEntry.FileName));

                // Case-insensitive prefix match, so a requested folder pulls in everything beneath
                // it. With destination C:\app and "widgets" requested, entry widgets/a.js maps to
                // C:\app\widgets\a.js, which starts with C:\app\widgets. Thumbs.db entries are
                // skipped, and the root check drops entries whose target lies outside
                // baseDirectory.
                if (source.Exists(fp => entryFullPath.StartsWith(fp, StringComparison.OrdinalIgnoreCase)) &&
                    Path.GetFileName(zipEntry.FileName) != "Thumbs.db" &&
                    PathUtil.IsInRootPath(Path.Combine(baseDirectory, entryFullPath), baseDirectory))
                {
                    // Directory entries only get their folder created; file entries get their
                    // parent folder first and are then written.
                    fileSystem.CreateDirectory(Path.GetDirectoryName(entryFullPath));                        
                    if (!zipEntry.IsDirectory)
                    {
                        using (Stream outStream = fileSystem.OpenNewFileForWriting(entryFullPath))
                        {
                            zipEntry.Extract(outStream);
                        }
                    }
                }
            }
        }

        public Result ExtractProjectFile(ZipFile zipFile, string filePath, string destinationFilePath)
        {
            ZipEntry zipEntry = zipFile[filePath];
            if (zipEntry == null)
            {
                return Result.Failure("Package '" + zipFile.Name + "' does not contain Zenranix Studio Pro app file '" + filePath +
                                          "'. Please notify the creator of the package.");
            }
            try
            {
                using (Stream outStream = fileSystem.OpenNewFileForWriting(destinationFilePath))
                {
                    zipEntry.Extract(outStream);
                }
            }
            catch (Exception e)
            {
                // Any exception, not just ZIP errors, becomes a failed Result.
                return Result.Failure(e,
                    "An error occurred while extracting the app file from the package. Please notify the creator of the package.");
            }
            return Result.Success();
        }
    }
}
