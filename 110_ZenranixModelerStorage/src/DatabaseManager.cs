/*
 * Opens project files, creates new ones and reads their metadata, handing callers a Database bound
 * to the storage service for one file. Init must run first. It builds the type cache, gives it to
 * the metadata store, TypeWalk and the static Database.TypeCache, and sets the flag that Do,
 * RetrieveMetadata and Create check. Do validates the path and runs the caller's action inside
 * mprStorageManager.Do, wrapping the service it receives in a new Database. Create writes the
 * file's metadata first and then saves the root unit through such a Database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Storage.Mpr.Storage;
using Zenranix.Modeler.Storage.Operations;
using Zenranix.Modeler.Storage.TypeWalks;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Storage;

#nullable enable

/// <summary>
/// Implementation detail of studio, do not call Init() directly.
/// </summary>
[Service]
internal class DatabaseManager : IDatabaseManager
{
	private readonly IFileSystem fileSystem;
	private readonly IMprStorageManager mprStorageManager;
	private readonly IMetadataStore metadataStore;

	private readonly IGlobalTransactionManager globalTransactionManager;

	/// <summary>
	/// Set only by Init and never reset.
	/// </summary>
	private bool initialized;

	public DatabaseManager(IFileSystem fileSystem, IMprStorageManager mprStorageManager, IMetadataStore metadataStore, IGlobalTransactionManager globalTransactionManager)
	{
		this.fileSystem = fileSystem;
		this.mprStorageManager = mprStorageManager;
		this.metadataStore = metadataStore;
		this.globalTransactionManager = globalTransactionManager;
	}

	/// <summary>
	/// Calling Init again builds a new cache and replaces the old one in all three places.
	/// </summary>
	public void Init(HashSet<Assembly> assemblies, Type startType, IEnumerable<StorageTypeConverter> typeConverters, string dbProductVersion, string dbBuildVersion)
	{
		// The type cache is built once and shared by the metadata store, by TypeWalk and by the
		// static Database.TypeCache that MprObject reads.
		var typeCache = new TypeCache(assemblies, startType, typeConverters, false);
		metadataStore.Init(dbProductVersion, dbBuildVersion, typeCache);
		TypeWalk.Init(typeCache);
		Database.TypeCache = typeCache;
		initialized = true;
	}

	public string? ProductVersion => metadataStore.ProductVersion;

	public ITypeCache TypeCache => metadataStore.TypeCache;

	public void Do(string filePath, Action<IDatabase> action)
	{
		// Wraps the action in a function that returns true, so both overloads share one path; the
		// result is discarded.
		Do(filePath, db =>
		{
			action(db);
			return true;
		});
	}

	public TResult Do<TResult>(string filePath, Func<IDatabase, TResult> action)
	{
		// The checks run in this order: initialization, then the path (non-empty and existing),
		// then the action. A missing file therefore throws FileNotFoundException before a null
		// action is reported.
		ThrowIfNotInitialized();
		ThrowIfNotValid(filePath);
		if (action == null) throw new ArgumentNullException(nameof(action));

		// Each call gets a new Database that is not cached, so its Log starts empty every time.
		return mprStorageManager.Do(filePath, mprStorageService => action(GetDatabase(mprStorageService)));
	}

	public Metadata RetrieveMetadata(string filePath)
	{
		ThrowIfNotInitialized();
		ThrowIfNotValid(filePath);

		return ConvertToMetadata(mprStorageManager.RetrieveMetadata(filePath), metadataStore);
	}

	public void Create(
		string filePath,
		DatabaseFormat format,
		IStorageUnit rootUnit,
		ISet<Guid>? unitsToExclude = null,
		IProgressInfo? info = null,
		bool disableMprV2AutoUpgrade = false)
	{
		// Unlike Do, Create does not check the path, so the file need not exist beforehand.
		if (!initialized)
		{
			throw new InvalidOperationException("database manager is not initialized");
		}

		// A null set means that no unit is excluded.
		unitsToExclude ??= new HashSet<Guid>();
		// The new file is stamped with the running store's product version, build version and
		// schema hash.
		var mprMetadata = new MprMetadata(format, metadataStore.ProductVersion, metadataStore.BuildVersion, metadataStore.SchemaHash, disableMprV2AutoUpgrade);
		mprStorageManager.InitializeMpr(filePath, mprMetadata);

		// Save runs only after InitializeMpr has written the metadata for this path.
		mprStorageManager.Do(filePath, mprStorageService => GetDatabase(mprStorageService).Save(rootUnit, unitsToExclude, info));
	}

	private Database GetDatabase(IMprStorageService mprStorageService) => new(metadataStore, mprStorageService, globalTransactionManager);

	private void ThrowIfNotValid(string filePath)
	{
		if (string.IsNullOrEmpty(filePath))
		{
			throw new ArgumentException("filePath is null or empty");
		}

		if (!fileSystem.FileExists(filePath))
		{
			throw new FileNotFoundException("The specified file does not exist.", filePath);
		}
	}

	private void ThrowIfNotInitialized()
	{
		if (!initialized)
		{
			throw new InvalidOperationException("database manager is not initialized");
		}
	}

	internal static Metadata ConvertToMetadata(MprMetadata mprMetadata, IMetadataStore metadataStore)
	{
		// IsSchemaIdentical is a plain string comparison of the file's hash with the store's, so
		// two null hashes also count as identical.
		return new Metadata
		{
			DatabaseFormat = mprMetadata.FormatVersion,
			BuildVersion = mprMetadata.BuildVersion,
			ProductVersion = mprMetadata.ProductVersion,
			IsSchemaIdentical = mprMetadata.SchemaHash == metadataStore.SchemaHash,
			DisableAutoMprV2Upgrade = mprMetadata.DisableAutoMprV2Upgrade
		};
	}
}
