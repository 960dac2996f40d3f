/*
 * Keeps a copy of the project file as it stands at its version-controlled revision, in a hidden
 * cache folder next to the project, so other code can compare against it. EnsureUpToDate asks the
 * version control system for the file's current revision and compares it with the revision text
 * stored in the cache. If the cache is stale, it rebuilds the base_data folder through the
 * system's write-base-file operation and records the base file's product version and the revision.
 * It then converts the copy to the running version when a conversion is needed. Every failure is
 * raised as BaseFileConversionException, whose Details carries the underlying error text.
 */
using System.IO;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Versioning;
using IModelerVersionProvider = Zenranix.Modeler.Utility.IModelerVersionProvider;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Operations;

namespace Zenranix.Modeler.VersionControl;

/// <summary>
/// Keeps the project file at its last committed revision in a hidden ".zenranix-cache" folder
/// beside the project. Alongside it sit the revision and product version it was taken from, and the
/// copy is converted to the current version when needed.
/// </summary>
[Service]
class BaseFileCacheManager : IBaseFileCacheManager
{
	/// <summary>
	/// Cache layout: the cache folder holds base_data/&lt;project file name&gt; (plus a contents
	/// folder for the blobstore format), base_rev with the revision text and base_ver with the base
	/// file's product version.
	/// </summary>
	private const string BASE_DATA_DIRECTORY_NAME = "base_data";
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
	/// Returns without doing anything when the cache already matches the current revision;
	/// otherwise rebuilds it and converts it if needed. It throws instead of returning a result, so
	/// callers must catch BaseFileConversionException.
	/// </summary>
	public void EnsureUpToDate(string projectFilePath, IProgressInfo info)
	{
		ProjectVersioningInfo versioningInfo = this.versionControlManager.GetProjectVersioningInfo(projectFilePath);
		var fileInfo = this.versionControlManager.GetOperation<IGetFileInfoOperation>(versioningInfo.VersionControlSystem)
			.Execute(projectFilePath);

		if (fileInfo.IsError(out var error))
		{
			// A file with no versioned info gets its own localized message; any other error is
			// reported with its ErrorDetails passed as Details.
			if (error is Core.VersionControl.Operations.Errors.NoVersionedFileInfoError)
			{
				throw new BaseFileConversionException(Modeler.Properties.Resources.NoVersionedFileInfoForBaseFileCacheManager);
			}
			throw new BaseFileConversionException("Getting the revision of the current project failed.", error.ErrorDetails);
		}

		Revision revision = fileInfo.OkValue.Revision;

		if (IsCachedBaseDataUpToDate(projectFilePath, revision))
		{
			return;
		}

		// The cache folder is created and marked hidden first, because UpdateBaseFileAndMetadata
		// creates base_data inside it and writes base_ver and base_rev into it.
		CreateCacheDir(projectFilePath);

		Result result = UpdateBaseFileAndMetadata(projectFilePath, revision, versioningInfo.VersionControlSystem);

		if (result.Failed)
		{
			throw new BaseFileConversionException("Saving the original project file failed.", result.Exception);
		}

		// This check runs on the freshly written base file. It is the same test that makes
		// IsCachedBaseDataUpToDate report a stale cache.
		if (this.revConverter.IsConversionNeeded(this.GetBaseFilePath(projectFilePath)))
		{
			ConvertBaseFileIfPossible(projectFilePath, info);
		}
	}

	/// <summary>
	/// The steps run in order: clear the destination, write the base file, read its metadata
	/// (GetBaseMetadata reads the file just written, so it must come after the write), copy the
	/// contents folder for blobstore, and record version and revision last. An earlier failure
	/// returns before base_rev is rewritten.
	/// </summary>
	private Result UpdateBaseFileAndMetadata(string projectFilePath, Revision desiredRevision, IVersionControlSystem vcs)
	{
		string baseDataDir = GetBaseDataDirectory(projectFilePath);

		// Delete directory / file at destination path
		if (fileSystem.FileExists(baseDataDir))
		{
			fileSystem.DeleteFile(baseDataDir);
		}
		else if (fileSystem.DirectoryExists(baseDataDir))
		{
			fileSystem.DeleteDirectory(baseDataDir);
		}

		fileSystem.CreateDirectory(baseDataDir);

		IWriteBaseFileOperation operation = versionControlManager.GetOperation<IWriteBaseFileOperation>(vcs);

		Result result = operation.Execute(projectFilePath, GetBaseFilePath(projectFilePath));

		if (result.Failed)
		{
			return result;
		}

		// Write out base document data, if present.
		Metadata metadata = GetBaseMetadata(projectFilePath);
		// In the blobstore format, data lives in a contents folder beside the project file, so the
		// same write operation is used to write that folder's base state into base_data.
		if (metadata.DatabaseFormat == DatabaseFormat.Blobstore)
		{
			string originalMprContentsPath = Path.Combine(Path.GetDirectoryName(projectFilePath)!,
				"mprcontents");
			Result mprContentsWriteResult = operation.Execute(originalMprContentsPath,
				Path.Combine(baseDataDir, "mprcontents"));

			if (mprContentsWriteResult.Failed)
			{
				return mprContentsWriteResult;
			}
		}

		string baseModelerVersion = metadata.ProductVersion;
		// base_ver holds the product version read from the committed file's metadata, not the
		// version of the running modeler.
		this.fileSystem.WriteAllText(GetBaseModelerVersionFilePath(projectFilePath), baseModelerVersion);
		this.fileSystem.WriteAllText(GetBaseRevisionFilePath(projectFilePath), desiredRevision.ToString());

		return Result.Success();
	}

	/// <summary>
	/// Example: for a project at /work/App/App.proj this gives /work/App/&lt;cache
	/// folder&gt;/base_data/App.proj, so the copy keeps the project file's name.
	/// </summary>
	public string GetBaseFilePath(string projectFilePath)
	{
		return Path.Combine(GetBaseDataDirectory(projectFilePath), Path.GetFileName(projectFilePath));
	}

	/// <summary>
	/// Reads base_ver as written by the last rebuild in EnsureUpToDate.
	/// </summary>
	public string GetBaseModelerVersion(string projectFilePath)
	{
		return this.fileSystem.ReadAllText(GetBaseModelerVersionFilePath(projectFilePath));
	}

	private static string GetBaseModelerVersionFilePath(string projectFilePath)
	{
		return Path.Combine(GetCacheDir(projectFilePath), BASE_MODELER_VERSION_FILE_NAME);
	}

	private static string GetBaseRevisionFilePath(string projectFilePath)
	{
		return Path.Combine(GetCacheDir(projectFilePath), BASE_REVISION_FILE_NAME);
	}

	private static string GetBaseDataDirectory(string projectFilePath)
	{
		return Path.Combine(GetCacheDir(projectFilePath), BASE_DATA_DIRECTORY_NAME);
	}

	private static string GetCacheDir(string projectFilePath)
	{
		// Throws instead of combining with null when the project path has no directory part, such
		// as a bare root path.
		return Path.Combine(Path.GetDirectoryName(projectFilePath).ThrowIfNull(), ".zenranix-cache");
	}

	private void CreateCacheDir(string projectFilePath)
	{
		string cachePath = GetCacheDir(projectFilePath);
		this.fileSystem.CreateDirectory(cachePath);
		this.fileSystem.SetAttributes(cachePath, FileAttributes.Hidden);
	}

	/// <summary>
	/// First checks that this modeler supports the base file's version. It then loads the file,
	/// converts the loaded project in memory with ConversionMode.ModelOnly, and saves it back over
	/// the base file in its original database format. It returns quietly when the user cancels or
	/// when ConvertProject returns false.
	/// </summary>
	private void ConvertBaseFileIfPossible(string projectFilePath, IProgressInfo? info)
	{
		Metadata metadata = GetBaseMetadata(projectFilePath);

		string modelerVersion = metadata.ProductVersion;

		if (!this.modelerVersionProvider.CheckProjectVersion(modelerVersion).Successful)
		{
			throw new BaseFileConversionException($"The working copy of this project has already been upgraded to another version, but it was not committed after conversion.{Environment.NewLine}Please open the project using the original version and commit the changes before opening it in a newer version.");
		}

		var filePath = this.GetBaseFilePath(projectFilePath);
		LoadResult result = this.projectFileLoader.Load(info, filePath);

		// Only load errors other than StorageLoadException stop the conversion; a
		// StorageLoadException lets it go on with the loaded result.
		if (result.Status == LoadResultStatus.Error && result.Exception is not StorageLoadException)
		{
			throw new BaseFileConversionException("Loading the original project file failed.", result.Exception);
		}

		if (info != null && info.IsCancellationRequested)
		{
			return;
		}

		if (!result.Project.ConvertProject(projectFilePath, ConversionMode.ModelOnly))
		{
			return;
		}

		// Passing metadata.DatabaseFormat keeps the converted copy in the same storage format as
		// the committed file.
		Result saveResult = this.projectSaver.SaveProject(result.Project, filePath, metadata.DatabaseFormat, null, info);

		// Save exceptions should normally be caught in the background task, so this should never come up. Still, we notify the user to avoid it passing by unnoticed.
		if (saveResult.Failed)
		{
			throw new BaseFileConversionException("Saving the converted original project file failed.", saveResult.Exception);
		}
	}

	private Metadata GetBaseMetadata(string projectFilePath)
	{
		Result<Metadata> result = this.metadataRetriever.RetrieveMetadata(this.GetBaseFilePath(projectFilePath));

		if (result.Failed)
		{
			throw new BaseFileConversionException("Reading the original project file failed.", result.Exception);
		}

		return result.Value;
	}

	/// <summary>
	/// The cache counts as current only when base_rev exists, its text matches the revision
	/// (whitespace trimmed, case ignored), the base file exists and needs no conversion. For
	/// example, stored "A1B2\n" matches revision "a1b2". Any exception yields false, so a bad cache
	/// is rebuilt rather than failing.
	/// </summary>
	private bool IsCachedBaseDataUpToDate(string projectFilePath, Revision targetRevision)
	{
		try
		{
			string revisionPath = GetBaseRevisionFilePath(projectFilePath);
			if (!this.fileSystem.FileExists(revisionPath))
			{
				return false;
			}

			string cachedRevision = this.fileSystem.ReadAllText(revisionPath).Trim();
			string requestedRevision = targetRevision.ToString().Trim();

			if (!string.Equals(cachedRevision, requestedRevision, StringComparison.OrdinalIgnoreCase))
			{
				return false;
			}

			string cachedBaseFile = this.GetBaseFilePath(projectFilePath);
			return this.fileSystem.FileExists(cachedBaseFile) && !this.revConverter.IsConversionNeeded(cachedBaseFile);
		}
		catch
		{
			return false;
		}
	}
}

/// <summary>
/// Details holds the inner exception's ToString(), an explicit details string, or null when only a
/// message was given.
/// </summary>
public class BaseFileConversionException : Exception
{
	public BaseFileConversionException(string message) : base(message)
	{
	}

	public BaseFileConversionException(string message, Exception? innerException) : base(message, innerException)
	{
		Details = innerException?.ToString();
	}

	public BaseFileConversionException(string message, string details) : base(message)
	{
		Details = details;
	}

	public string? Details { get; }
}
