namespace Zenranix.Modeler.Packages
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Ionic.Zip;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Utility.Progress;
    using Zenranix.Modeler.Internationalization;

    /// <summary>
    /// Contains methods to extract files from (module or app) packages.
    /// </summary>
    [Service]
    internal class PackageExtractor : IPackageExtractor
    {
        private IFileSystem fileSystem;
        private IPackageExtractorFilter packageExtractorFilter;

        public PackageExtractor(
            IFileSystem fileSystem,
            IPackageExtractorFilter packageExtractorFilter)
        {
            this.packageExtractorFilter = packageExtractorFilter;
            this.fileSystem = fileSystem;
        }

        /// <summary>
        /// Maps every archive path under destinationPath, which also serves as the base directory
        /// for the containment check.
        /// </summary>
        public Result Extract(ZipFile zipFile, IEnumerable<string> files, string destinationPath, IProgressInfo info = null)
        {
            return Extract(zipFile, files, destinationPath, filePath => Path.Combine(destinationPath, filePath), info);
        }

        /// <summary>
        /// Extracts the files and directories in <paramref name="zipFile"/>.
        /// Only the entries below the paths in <paramref name="files"/> are extracted.
        /// A file is extracted to the path in the archive transformed by <paramref name="getUpdatedFilePath"/>.
        /// </summary>
        public Result Extract(
            ZipFile zipFile,
            IEnumerable<string> files,
            string baseDirectory,
            System.Func<string, string> getUpdatedFilePath,
            IProgressInfo info = null)
        {
            // Roots go through the same mapping as the entries, so the prefix comparison below
            // compares like with like.
            var fullModuleRoots = files.Select(file => Path.GetFullPath(getUpdatedFilePath.Invoke(file))).ToList();
            var filteredFilesResult = this.packageExtractorFilter.Filter(zipFile.Entries);
            // A failed filter aborts before anything is written.
            if(filteredFilesResult.Failed)
            {
                return Result.Failure(filteredFilesResult.ErrorMessage);
            }

            var current = 0;
            foreach (var file in filteredFilesResult.Value)
            {
                // Progress is reported before each entry, against the count of filtered entries.
                info?.ReportProgress(current++, filteredFilesResult.Value.Count);

                //Ensure we don't write a file for a directory that could contain one. A directory (ending in "/") has no content, so a
                //file that is part of a given directory cannot share the prefix of that directory.
                //Ignore thumbs.db files. In older versions of OSX/Windows they are actually regular zip files, so we cannot check the extension
                var fullEntryPath = Path.GetFullPath(getUpdatedFilePath.Invoke(file.FileName));
                // fullEntryPath is absolute, so Path.Combine returns it unchanged, and the check
                // is whether it lies under baseDirectory. The prefix test ignores case.
                bool shouldExtractEntry = fullModuleRoots.Exists(fp => fullEntryPath.StartsWith(fp, System.StringComparison.OrdinalIgnoreCase))
                    && Path.GetFileName(file.FileName) != "Thumbs.db"
                    && PathUtil.IsInRootPath(Path.Combine(baseDirectory, fullEntryPath), baseDirectory);

                if (shouldExtractEntry)
                {
                    // For directory entries whose mapped path keeps the trailing separator, this
                    // creates the directory itself.
                    fileSystem.CreateDirectory(Path.GetDirectoryName(fullEntryPath));
                    if(!file.IsDirectory)
                    {
                        using (var destinationStream = fileSystem.OpenNewFileForWriting(fullEntryPath))
                        {
                            // Overwrite all files
                            file.Extract(destinationStream);
                        }

                        // Cancellation is checked only after a file is written, and the early exit
                        // still returns success.
                        if(info?.IsCancellationRequested == true)
                        {
                            return Result.Success();
                        }
                    }
                }
            }

            return Result.Success();
        }

        public Result ExtractProjectFile(ZipFile zipFile, string filePath, string destinationFilePath)
        {
            var zipEntry = zipFile[filePath];
            if (zipEntry == null)
            {
                return Result.Failure(Localizations.I18n("Package '{0}' does not contain Zenranix Studio Pro app file '{1}'. Please notify the creator of the package.", zipFile.Name, filePath));

            }

            // Any exception while writing becomes a failed result rather than propagating.
            try
            {
                using (var destinationStream = fileSystem.OpenNewFileForWriting(destinationFilePath))
                {
                    zipEntry.Extract(destinationStream);
                }
            }
            catch (System.Exception e)
            {
                return Result.Failure(e, "An error occurred while extracting the app file from the package. Please notify the creator of the package.");
            }

            return Result.Success();
        }
    }
}
