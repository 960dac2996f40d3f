using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Storage
{
	/// <summary>
	/// Collects messages produced during database operations.
	/// </summary>
	public interface IDatabaseLog
	{
		void Add(String message);
	}

	/// <summary>
	/// Saves, loads and deletes storage units in a single project file.
	/// </summary>
	public interface IDatabase
	{
		/// <summary>
		/// Units whose IDs are in unitsToExclude are not written.
		/// </summary>
		void Save(IStorageUnit unit, ISet<Guid> unitsToExclude = null, IProgressInfo info = null);
		bool UnitExists(IStorageUnit unit);
		DatabaseLog Log { get; }
		/// <summary>
		/// With throwOnUnknownObjects left true, stored objects of types missing from the cache
		/// make loading fail.
		/// </summary>
		T Load<T>(IProgressInfo info, bool throwOnUnknownObjects = true) where T : IStorageUnit;
		/// <summary>
		/// knownUnits lets already loaded units be reused instead of loaded again.
		/// </summary>
		T Load<T>(IProgressInfo info, Dictionary<Guid, IStorageUnit> knownUnits, bool throwOnUnknownObjects = true) where T : IStorageUnit;
		/// <summary>
		/// Creates the instance and adds it to the known unit stores.
		/// </summary>
		/// <param name="unitID">Unit identifier.</param>
		/// <param name="container">The container.</param>
		/// <returns>The instance.</returns>
		IStorageUnit LoadOneUnit(Guid unitID, IStorageUnit container);

		void Delete(IStorageUnit unit);
		Dictionary<Guid, string> RetrieveUnitHashes();

		/// <summary>
		/// Retrieves the root ID of the mpr.
		/// </summary>
		/// <returns>A uuid wrapped in an Option.</returns>
		Option<Guid> RetrieveRootId();
	}

	/// <summary>
	/// Init must run before the type cache or any file operation is used.
	/// </summary>
	public interface IDatabaseManager
	{
		string ProductVersion { get; }
		ITypeCache TypeCache { get; }

		void Init(HashSet<System.Reflection.Assembly> assemblies, Type startType, IEnumerable<StorageTypeConverter> typeConverters, string dbProductVersion, string dbBuildVersion);
		void Create(String filePath, DatabaseFormat format, IStorageUnit rootUnit, ISet<Guid> unitsToExclude = null, IProgressInfo info = null, bool disableMprV2AutoUpgrade = false);
		/// <summary>
		/// The database passed to the action is meant to be used only inside that action.
		/// </summary>
		void Do(string filePath, Action<IDatabase> action);
		TResult Do<TResult>(string filePath, Func<IDatabase, TResult> action);
		/// <summary>
		/// Retrieves the meta data of the .mpr file at <paramref name="filePath"/>.
		/// </summary>
		/// <param name="filePath">The complete file path of the .mpr file.</param>
		/// <returns>The meta data of the associated .mpr file.</returns>
		Metadata RetrieveMetadata(string filePath);
	}

	/// <summary>
	/// The numeric values are stored in the metadata, so they must stay fixed.
	/// </summary>
	public enum DatabaseFormat
	{
		[System.ComponentModel.Description("MPR format version 1")]
		Version1 = 1,

		// MPR v2: Unit store persisted in SQLite
		[System.ComponentModel.Description("MPR format version 2")]
		Version2 = 2,

		// The names other generations of the callers give the same two formats: the single-file
		// one, and the one whose unit contents live in the mprcontents folder.
		ZenranixModeler = Version1,
		DravoVio = Version1,
		Compact = Version1,
		Classic = Version1,
		OakProjectDatabase = Version2,
		DravoVioContents = Version2,
		Blobstore = Version2,
		Zenranix10_23_0_OData_JsonSchema = Version2,
	}
}
