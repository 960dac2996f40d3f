/*
 * Implements the repository and loader operations for mpr files on top of IMprStorageManager. Each
 * public method passes the file path and a callback to Do, and the callback works on the
 * IMprStorageService it is given, through its metadata and unit repositories.
 * CreateUnitFromDataRecord turns unit records into MprUnit objects, parsing BSON contents only
 * when contents are requested. Units are written back by serializing their MprObject contents to
 * BSON. ConvertMpr chains these steps: it loads a whole file and recreates it with another format
 * version.
 */
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage.Mpr.Storage;
using Zenranix.Modeler.Storage.Mpr.Storage.SQLite;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Storage.Mpr;

[Service]
internal class MprRepository : IMprRepository, IMprLoader
{
    private readonly IMprStorageManager mprStorageManager;
    private readonly IFileSystem fileSystem;

    public MprRepository(IMprStorageManager mprStorageManager, IFileSystem fileSystem)
    {
        this.mprStorageManager = mprStorageManager;
        this.fileSystem = fileSystem;
    }

    /// <summary>
    /// The file is initialized with metadata before any unit is inserted, and all units are then
    /// inserted inside a single Do call.
    /// </summary>
    public void CreateMpr(string filePath, MprMetadata metadata, IEnumerable<MprUnit> units)
    {
        mprStorageManager.InitializeMpr(filePath, metadata);
        mprStorageManager.Do(filePath, mprStorageService =>
        {
            foreach (var mprUnit in units)
                InsertUnit(mprStorageService, mprUnit);
        });
    }

    public MprMetadata LoadMetaData(string filePath)
    {
        return mprStorageManager.RetrieveMetadata(filePath);
    }

    public void UpdateMetaData(string filePath, MprMetadata metadata)
    {
        mprStorageManager.Do(filePath, mprStorageService => { mprStorageService.MetadataRepository.UpdateMetadata(metadata); });
    }

    /// <summary>
    /// Loads with contents and without progress reporting.
    /// </summary>
    public MprInfo LoadMpr(string filePath) => LoadMpr(filePath, null, true);

    public MprInfo LoadMpr(string filePath, IProgressInfo info, bool loadContents)
    {
        return mprStorageManager.Do(filePath, mprStorageService =>
        {
            MprMetadata metadata = mprStorageService.MetadataRepository.RetrieveMetadata();
            // Metadata and units are read within the same Do callback, metadata first.
            List<MprUnit> units = LoadUnits(mprStorageService, info, loadContents);
            return new MprInfo(filePath, metadata, units);
        });
    }

    public MprUnit LoadUnit(string filePath, Guid unitID)
    {
        // Returns null when no unit with that ID is found, since the result list is then empty.
        return LoadUnits(filePath, new List<Guid> { unitID }, true).FirstOrDefault();
    }

    public ICollection<MprUnit> LoadUnits(string filePath, IEnumerable<Guid> unitIDs, bool loadContents)
    {
        return mprStorageManager.Do(filePath, mprStorageService =>
        {
            var result = new List<MprUnit>();
            // Each record is converted as the repository's callback delivers it, so the result
            // follows the order of those callbacks.
            mprStorageService.UnitRepository.LoadUnits(UnitQuery.SelectedUnits(unitIDs), loadContents, unitData => result.Add(CreateUnitFromDataRecord(unitData, loadContents)));
            return result;
        });
    }

    private static List<MprUnit> LoadUnits(IMprStorageService mprStorageService, IProgressInfo info, bool loadContents)
    {
        // info may be null, in which case no message and no progress are reported.
        info?.ReportMessage((LocalizableString)"Reading file...");
        // The total is fetched first so that each progress report can give a count against it; for
        // example, 3 of 120 after the third unit.
        int numberOfUnits = mprStorageService.UnitRepository.GetNumberOfUnits();

        var result = new List<MprUnit>();
        int counter = 0;
        mprStorageService.UnitRepository.LoadUnits(UnitQuery.AllUnits, loadContents, unitData =>
            {
                result.Add(CreateUnitFromDataRecord(unitData, loadContents));
                info?.ReportProgress(++counter, numberOfUnits);
            });
        return result;
    }

    private static MprUnit CreateUnitFromDataRecord(IMprUnitData unitData, bool loadContents)
    {
        int bsonContentLength = 0;
        JObject contents = null;
        if (loadContents)
        {
            // The length is taken from the raw BSON bytes before parsing. When contents are not
            // loaded, contents stays null and the length stays 0, so callers cannot rely on either
            // in that case.
            bsonContentLength = unitData.Contents.Length;
            contents = ContentsUtil.ParseBson(unitData.Contents);
        }

        return new MprUnit(unitData.UnitID, unitData.ContainerID, unitData.ContainmentName, unitData.TreeConflict, unitData.ContentsHash, unitData.ContentsConflicts, contents)
        {
            BsonContentsLength = bsonContentLength
        };
    }

    public ICollection<MprUnit> GetChildren(string filePath, Guid unitID, bool loadContents)
    {
        return mprStorageManager.Do(filePath, mprStorageService =>
        {
            var result = new List<MprUnit>();
            mprStorageService.UnitRepository.LoadUnits(UnitQuery.ChildUnits(unitID), loadContents, unitData => result.Add(CreateUnitFromDataRecord(unitData, loadContents)));
            return result;
        });
    }

    public void UpdateUnitContents(string filePath, MprUnit sourceUnit)
    {
        // Only the contents, hash and conflicts are passed here; the container and containment
        // name of the unit are not.
        mprStorageManager.Do(filePath, mprStorageService => mprStorageService.UnitRepository.UpdateUnitContents(sourceUnit.UnitID, sourceUnit.ContentsHash,
            sourceUnit.ContentsConflicts, sourceUnit.Contents.ToBson()));
    }

    public void InsertUnit(string filePath, MprUnit sourceUnit)
    {
        mprStorageManager.Do(filePath, mprStorageService => InsertUnit(mprStorageService, sourceUnit));
    }

    private static void InsertUnit(IMprStorageService mprStorageService, MprUnit sourceUnit)
    {
        // sourceUnit.Contents is dereferenced for ToBson, so a unit loaded without contents cannot
        // be inserted this way.
        mprStorageService.UnitRepository.InsertOrUpdateUnit(true, sourceUnit.UnitID, sourceUnit.ContainerID, sourceUnit.ContainmentName, sourceUnit.TreeConflict,
            sourceUnit.ContentsHash,
            sourceUnit.ContentsConflicts, sourceUnit.Contents.ToBson());
    }

    public void DeleteUnit(string filePath, Guid unitID)
    {
        mprStorageManager.Do(filePath, mprStorageService => mprStorageService.UnitRepository.DeleteUnit(unitID));
    }

    public void Vacuum(string filePath)
    {
        mprStorageManager.Do(filePath, mprStorageService => mprStorageService.Vacuum());
    }

    public object ReadPragma(string filePath, PragmaStatements pragma)
    {
        return mprStorageManager.Do(filePath, mprStorageService => mprStorageService.ReadPragma(pragma));
    }

    public void DoWithMprHandle(string filePath, Action<IMprHandle> action)
    {
        mprStorageManager.Do(filePath, mprStorageService =>
        {
            // The handle wraps the service passed to this callback, so it belongs inside action
            // only.
            var handle = new MprHandle(mprStorageService);
            action.Invoke(handle);
        });
    }

    /// <summary>
    /// Converts an mpr from one database format to another.
    /// Database.Project will not point to the converted mpr afterwards; the filePath is for this reason not an empty string.
    /// </summary>
    public void ConvertMpr(string mprFilePath, DatabaseFormat newDatabaseFormat)
    {
        // This static switch on MprObject stays off for all later parsing as well, since nothing
        // here sets it back.
        MprObject.UseTypeCache = false;
        // The directory of the file is allowed in the file system before anything is loaded from
        // it.
        fileSystem.AddAllowedPath(System.IO.Path.GetDirectoryName(mprFilePath));

        // All units are loaded with contents, because CreateMpr serializes each unit's contents.
        MprInfo info = LoadMpr(mprFilePath, null, true);

        // The with expression copies the metadata and changes only FormatVersion.
        MprMetadata metaData = info.Metadata with
        {
            FormatVersion = newDatabaseFormat
        };

        // The new file is created at the same path, from the changed metadata copy and every
        // loaded unit.
        CreateMpr(mprFilePath, metaData, info.Units.Values);
    }
}
