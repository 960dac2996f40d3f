using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Storage.Mpr.Storage;
using Zenranix.Modeler.Storage.Operations;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Storage;

/// <summary>
/// Gives access to one open project store; every operation builds a fresh loader, saver or deleter
/// over the same repository.
/// </summary>
public class Database : IDatabase
{
	private static ITypeCache staticTypeCache;

	private readonly IMetadataStore metadataStore;

	private readonly IMprStorageService storageService;
	private readonly IGlobalTransactionManager globalTransactionManager;

	internal Database(IMetadataStore metadataStore, IMprStorageService storageService, IGlobalTransactionManager globalTransactionManager)
	{
		this.metadataStore = metadataStore;
		this.storageService = storageService;
		this.globalTransactionManager = globalTransactionManager;
		// The log starts disabled, so nothing is recorded until Enabled is set.
		Log = new DatabaseLog();
	}

	public DatabaseLog Log { get; }

	/// <remarks>
	/// This coupling is rather ugly,
	/// but it's the easiest way to allow to unit test the studio without wasting too much time.
	/// In the future we can use the container to create an IDatabase and initialize the static TypeCache from that.
	/// </remarks>
	public static ITypeCache TypeCache
	{
		// Resolves lazily from the service locator on first use unless IDatabaseManager.Init has set it
		// (each Init sets the cache it builds).
		get => staticTypeCache ?? (staticTypeCache = Utility.DIContainer.ServiceLocator.ObsoleteResolve<IDatabaseManager>().TypeCache);
		internal set => staticTypeCache = value;
	}

	/// <summary>
	/// The product and build versions the studio writes into new files, and the schema hash of its
	/// model types: the values the metadata store holds since IDatabaseManager.Init.
	/// </summary>
	public static string ProductVersion => MetadataStore.ProductVersion;

	public static string BuildVersion => MetadataStore.BuildVersion;

	public static string SchemaHash => MetadataStore.SchemaHash;

	private static IMetadataStore MetadataStore => Utility.DIContainer.ServiceLocator.ObsoleteResolve<IMetadataStore>();

	/// <summary>
	/// Runs the action on the project file through the database manager. Callers pass true for
	/// forWriting when the action saves or deletes units; the manager opens the file the same way
	/// for reading and for writing.
	/// </summary>
	public static void Do(string filePath, bool forWriting, Action<IDatabase> action)
		=> Utility.DIContainer.ServiceLocator.ObsoleteResolve<IDatabaseManager>().Do(filePath, action);

	public static TResult Do<TResult>(string filePath, bool forWriting, Func<IDatabase, TResult> action)
		=> Utility.DIContainer.ServiceLocator.ObsoleteResolve<IDatabaseManager>().Do(filePath, action);

	public T Load<T>(IProgressInfo info, bool throwOnUnknownObjects = true) where T : IStorageUnit
	{
		// Loads with no units known in advance.
		return Load<T>(info, [], throwOnUnknownObjects);
	}

	public T Load<T>(IProgressInfo info, Dictionary<Guid, IStorageUnit> knownUnits, bool throwOnUnknownObjects = true)
		where T : IStorageUnit
	{
		// A new loader per call, so loads do not share any state apart from the log.
		var unitLoader = new UnitLoader(metadataStore.TypeCache, storageService.UnitRepository, globalTransactionManager, Log, throwOnUnknownObjects);
		return unitLoader.Load<T>(info, knownUnits);
	}

	public IStorageUnit LoadOneUnit(Guid unitID, IStorageUnit container)
	{
		// Single-unit loads always throw on unknown objects.
		var unitLoader = new UnitLoader(metadataStore.TypeCache, storageService.UnitRepository, globalTransactionManager, Log, true);
		return unitLoader.LoadOneUnit(unitID, container);
	}

	public void Save(IStorageUnit unit, ISet<Guid> unitsToExclude = null, IProgressInfo info = null)
	{
		var savior = new Savior(this, metadataStore.TypeCache, storageService.UnitRepository, null, null);
		// A null exclusion set means nothing is excluded.
		savior.Save(unit, unitsToExclude ?? new HashSet<Guid>(), info);
	}

	public bool UnitExists(IStorageUnit unit) => storageService.UnitRepository.UnitExists(unit.ID);

	public void Delete(IStorageUnit unit)
	{
		var deleter = new Deleter(metadataStore.TypeCache, storageService.UnitRepository);
		deleter.Delete(unit);
	}

	public Dictionary<System.Guid, string> RetrieveUnitHashes()
	{
		var result = new Dictionary<System.Guid, string>();
		// Loads every unit without contents; a duplicate unit ID would make Add throw.
		storageService.UnitRepository.LoadUnits(UnitQuery.AllUnits, false, (mprUnitData) => result.Add(mprUnitData.UnitID, mprUnitData.ContentsHash));
		return result;
	}

	public Option<System.Guid> RetrieveRootId() => storageService.UnitRepository.GetRootUnitID();
}
