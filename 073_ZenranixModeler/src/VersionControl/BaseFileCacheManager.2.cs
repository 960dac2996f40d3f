/*
 * Keeps a per-project cache of the committed ("base") copy of a project file next to the working
 * copy. EnsureUpToDate asks the project's version control system for the revision the working copy
 * is based on. When the cached revision marker matches and no datamodel conversion is pending, it
 * does no work. Otherwise it writes a fresh base file, records that file's product version and
 * revision, and upgrades it in place when the running modeler can. All cache paths derive from the
 * project file's directory, and the revision marker is the key the up-to-date check reads.
 */
using System;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.VersionControl.Operations;
using Zenranix.Modeler.VersionControl.Operations.Results;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Properties;
using System.IO;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Main;
using Zenranix.Common;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    internal class BaseFileCacheManager : IBaseFileCacheManager
    {
        /// <summary>
        /// The three cache entries live in one cache directory: the base project copy, the product
        /// version read from it, and the revision it was fetched at.
        /// </summary>
        private const string BASE_FILE_NAME = "base_data";
        private const string BASE_REVISION_FILE_NAME = "base_rev";
        private const string BASE_MODELER_VERSION_FILE_NAME = "base_ver";

        private readonly IProjectSaver projectSaver;
        private readonly IRevConverter revConverter;
        private readonly IFileSystem fileSystem;
        private readonly IVersionControlManager versionControlManager;
        private readonly IModelerVersionProvider modelerVersionProvider;
        private readonly IProjectFileLoader projectFileLoader;
        private readonly IMetadataRetriever metadataRetriever;

        public BaseFileCacheManager(IProjectSaver projectSaver, IRevConverter revConverter, IFileSystem fileSystem, IVersionControlManager versionControlManager, IModelerVersionProvider modelerVersionProvider, IProjectFileLoader projectFileLoader, IMetadataRetriever metadataRetriever)
        {
            this.projectSaver = projectSaver;
            this.revConverter = revConverter;
            this.fileSystem = fileSystem;
            this.versionControlManager = versionControlManager;
            this.modelerVersionProvider = modelerVersionProvider;
            this.projectFileLoader = projectFileLoader;
            this.metadataRetriever = metadataRetriever;
        }

        /// <summary>
        /// Failures in the version-control lookup, the base file write, the metadata read, the
        /// compatibility check or the conversion surface as BaseFileConversionException. The method
        /// returns normally, leaving base_data unconverted, when loading is cancelled or conversion
        /// reports false.
        /// </summary>
        public void EnsureUpToDate(string projectFilePath, IProgressInfo info)
        {
            VersionControlSystem vcs = versionControlManager.GetProjectVersioningInfo(projectFilePath).VersionControlSystem;
            Result<VersionedFileInfo, VersionControlError> versionedFileInfoResult = versionControlManager.GetOperation<IGetFileInfoOperation>(vcs).Execute(projectFilePath);
            
            if(versionedFileInfoResult.IsError(out VersionControlError error))
            {
                // A file with no versioned info at all gets its own resource message; any other
                // version-control error passes its ErrorDetails through as Details.
                if(error is NoVersionedFileInfoError)
                {
                    throw new BaseFileConversionException(Zenranix.Modeler.Properties.Resources.NoVersionedFileInfoForBaseFileCacheManager);
                }
                throw new BaseFileConversionException("Getting the revision of the current project failed.", error.ErrorDetails);
            }

            // This revision is what the cache must match, and it becomes the new marker if the
            // cache is refreshed.
            Revision desiredRevision = versionedFileInfoResult.OkValue.Revision;

            if (IsCachedBaseFileUpToDate(projectFilePath, desiredRevision))
            {
                // We have a base file available which is in parity with the current working copy of the file, reuse it.
                return;
            }

            // The cache directory has to exist before the write operation targets base_data inside
            // it.
            CreateCacheDir(projectFilePath);
            var updateResult = UpdateBaseFileAndMetadata(projectFilePath, desiredRevision, vcs);
            if (updateResult.Failed)
            {
                throw new BaseFileConversionException("Saving the original project file failed.", updateResult.Exception);
            }

            // If the base file now contains a newer version of the datamodel, make sure it is upgraded first.
            if (revConverter.IsConversionNeeded(GetBaseFilePath(projectFilePath)))
            {
                ConvertBaseFileIfPossible(projectFilePath, info);
            }
        }

        /// <summary>
        /// Updates the base file and writes the modelerVersion and revision to the cached file.
        /// </summary>
        private Result UpdateBaseFileAndMetadata(string projectFilePath, Revision desiredRevision, VersionControlSystem vcs)
        {
            // The write must come first, because GetBaseVersion below reads the product version
            // from the freshly written base_data. A failed write returns before either metadata
            // file is touched.
            Result result = versionControlManager.GetOperation<IWriteBaseFileOperation>(vcs).Execute(projectFilePath, GetBaseFilePath(projectFilePath));
            if(result.Failed)
            {
                return result;
            }
            string baseVersion = GetBaseVersion(projectFilePath);
            fileSystem.WriteAllText(GetBaseModelerVersionFilePath(projectFilePath), baseVersion);

            // The revision marker is written last, after the base file and version file, and it is
            // what IsCachedBaseFileUpToDate compares on the next call.
            fileSystem.WriteAllText(GetBaseRevisionFilePath(projectFilePath), desiredRevision.ToString());
            return Result.Success();
        }

        public string GetBaseFilePath(string projectFilePath)
        {
            return Path.Combine(GetCacheDir(projectFilePath), BASE_FILE_NAME);
        }

        /// <summary>
        /// Reads base_ver as recorded at fetch time. ConvertBaseFileIfPossible never rewrites it,
        /// so after an upgrade this still reports the version the committed file was saved with.
        /// </summary>
        public string GetBaseModelerVersion(string projectFilePath)
        {
            return fileSystem.ReadAllText(GetBaseModelerVersionFilePath(projectFilePath));
        }

        private static string GetBaseModelerVersionFilePath(string projectFilePath)
        {
            return Path.Combine(GetCacheDir(projectFilePath), BASE_MODELER_VERSION_FILE_NAME);
        }

        private static string GetBaseRevisionFilePath(string projectFilePath)
        {
            return Path.Combine(GetCacheDir(projectFilePath), BASE_REVISION_FILE_NAME);
        }

        /// <summary>
        /// For a project at Work/App.mpr this yields Work/.zenranix-cache, so all project files in
        /// the same folder share one cache directory and its three files.
        /// </summary>
        private static string GetCacheDir(string projectFilePath)
        {
            string projectDir = Path.GetDirectoryName(projectFilePath).ThrowIfNull(); //NonNull, because here we have a real full path
            return Path.Combine(projectDir, ".zenranix-cache");
        }

        /// <summary>
        /// Ensures that the cache directory is present.
        /// In case of a new cache directory it should set the attribute to hidden.
        /// </summary>
        private void CreateCacheDir(string projectFilePath)
        {
            string cacheDir = GetCacheDir(projectFilePath);
            // CreateDirectory is called unconditionally, and the Hidden attribute below is
            // reapplied on every call, whether the directory is new or existing.
            fileSystem.CreateDirectory(cacheDir);
            fileSystem.SetAttributes(cacheDir, FileAttributes.Hidden);
        }

        /// <summary>
        /// Upgrades base_data in place to the running modeler's datamodel. It checks the base's
        /// product version for compatibility, loads the file, converts the model only, and saves
        /// back over the same path.
        /// </summary>
        private void ConvertBaseFileIfPossible(string projectFilePath, IProgressInfo info)
        {
            // Read again from the base file's metadata rather than from base_ver; both hold the
            // same value here because base_data has not changed since it was written.
            string baseVersion = GetBaseVersion(projectFilePath);

            Result compatibleVersionResult = modelerVersionProvider.CheckProjectVersion(baseVersion);
            if (!compatibleVersionResult.Successful)
            {
                // We can't convert the project file because at the previous commit it has already been converted to a newer version and submitted.
                // More importantly, we cannot overwrite the base file now as it is already too late. Solution: stop and wait for the user's subsequent action.
                throw new BaseFileConversionException("The working copy of this project has already been upgraded to another version, but it was not committed after conversion.\r\n" +
                    "Please open the project using the original version and commit the changes before opening it in a newer version.");
            }

            string baseFile = GetBaseFilePath(projectFilePath);
            LoadResult result = projectFileLoader.Load(info, baseFile, false);
            // Only load errors whose exception is not a StorageLoadException abort here. An error
            // carrying a StorageLoadException does not throw, and execution continues to the
            // cancellation check and conversion.
            if(result.Status == LoadResultStatus.Error && !(result.Exception is Zenranix.Modeler.Storage.Exceptions.StorageLoadException))
            {
                throw new BaseFileConversionException("Loading the original project file failed.", result.Exception);
            }

            // A cancelled load leaves base_data at the old datamodel. IsCachedBaseFileUpToDate
            // then still sees a pending conversion, so the next EnsureUpToDate refetches and
            // retries.
            if (info.Cancelled)
            {
                return;
            }

            // Conversion is told the working copy's path and converts the model only; a false
            // result returns without saving.
            if(!result.Project.ConvertProject(projectFilePath, ConversionMode.ModelOnly))
            {
                return;
            }

            // Saves over baseFile itself, replacing the fetched copy with the converted one.
            Result saveResult = projectSaver.SaveProject(result.Project, baseFile, info);
            if (saveResult.Failed)
            {
                throw new BaseFileConversionException("Saving the converted original project file failed.", saveResult.Exception);
            }
        }

        private string GetBaseVersion(string projectFilePath)
        {
            // A failed metadata read becomes a BaseFileConversionException; on success,
            // ProductVersion is returned as stored in the file.
            Result<Storage.Metadata> getMetadataResult = metadataRetriever.RetrieveMetadata(GetBaseFilePath(projectFilePath));
            if (getMetadataResult.Failed)
            {
                throw new BaseFileConversionException("Reading the original project file failed.", getMetadataResult.Exception);
            }
            return getMetadataResult.Value.ProductVersion;
        }

        /// <summary>
        /// Returns a bool value indicating if both
        /// the targetRevision is the same as the current revision on disk
        /// the current revision on disk does not need to be upgraded to a newer version
        /// </summary>
        private bool IsCachedBaseFileUpToDate(string projectFilePath, Revision targetRevision)
        {
            // Any exception while reading the marker or checking for conversion counts as "not up
            // to date", so EnsureUpToDate refetches instead of failing here.
            try
            {
                string baseRevisionFilePath = GetBaseRevisionFilePath(projectFilePath);
                if (!fileSystem.FileExists(baseRevisionFilePath))
                {
                    return false;
                }
                string baseRevision = fileSystem.ReadAllText(baseRevisionFilePath).Trim();
                string desiredRevision = targetRevision.ToString().Trim();

                // Both sides are trimmed and compared ordinally ignoring case, so a stored marker
                // "AB12\n" matches a revision that prints as "ab12".
                if (!string.Equals(baseRevision, desiredRevision, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }

                // Even with matching revisions, a base file that still needs conversion counts as
                // stale.
                return !revConverter.IsConversionNeeded(GetBaseFilePath(projectFilePath));
            }
            catch
            {
                return false;
            }
        }
    }
}
