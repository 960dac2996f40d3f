/*
 * Copies model objects and document views to the system clipboard and reads them back for pasting,
 * keeping cloned copies in memory next to the serialized form. Each copy serializes a BSON object
 * holding the origin module name and the content, then stores it and a fresh cache ID under two
 * clipboard formats derived from the caller's clipboard type. On paste, the cache ID is read back
 * first. When the in-memory cache can supply content for that ID, a clone of it is returned.
 * Otherwise the BSON is parsed, objects are rebuilt with a unit loader, and the result is cached
 * under the same ID for later pastes.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Clipboard;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Operations;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Versioning;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Core.View.Clipboard;

/// <summary>
/// Keeps one in-memory entry per clipboard type. Every copy method clones its content before
/// caching it, so later edits to the originals do not change what gets pasted.
/// </summary>
[Service]
internal class Clipboard : IClipboard
{
    private readonly ISystemClipboardProvider systemClipboardProvider;
    private readonly IGlobalTransactionManager globalTransactionManager;
    /// <summary>
    /// Keyed by the caller's short clipboard type, not the versioned format name. A new copy of the
    /// same type replaces the previous entry, and the whole cache is emptied when a project closes.
    /// </summary>
    private readonly Dictionary<string, ClipboardCache> cache = new();

    public Clipboard(ISystemClipboardProvider systemClipboardProvider, IProjectManager projectManager, IGlobalTransactionManager globalTransactionManager)
    {
        this.systemClipboardProvider = systemClipboardProvider;
        this.globalTransactionManager = globalTransactionManager;

        // After a project closes, the cache ID can still be on the system clipboard while the
        // cache is empty, so the next paste is rebuilt from the serialized bytes.
        projectManager.ProjectClosed += (_, _) => ClearCache();
    }

    /// <summary>
    /// The caller's delegate writes its properties into the same BSON object, right after
    /// "moduleName". The read paths look up "objects", "files", "document" and "elementIDs" by
    /// those exact names.
    /// </summary>
    private void SetClipboard(string clipboardType, Guid cacheID, IModule originModule, Action<BsonDataWriter, UnitWriter> writeData)
    {
        var unitWriter = new UnitWriter(
            Database.TypeCache,
            writeAllVirtualProperties: false,
            useSmallTypeIDs: true
        );
        using var memoryStream = new MemoryStream();
        using var writer = new BsonDataWriter(memoryStream);
        writer.WriteStartObject();
        writer.WritePropertyName("moduleName");
        writer.WriteValue(originModule.Name);
        writeData(writer, unitWriter);
        writer.WriteEndObject();

        // The stream's buffer is copied out here, while the writer is still open, so the bytes
        // must already be complete when WriteEndObject returns.
        SetData(clipboardType, cacheID, memoryStream.ToArray());
    }

    private static void WriteStorageObjects(BsonDataWriter writer, UnitWriter unitWriter, IEnumerable<IStorageObject> objects)
    {
        writer.WritePropertyName("objects");
        writer.WriteStartArray();

        foreach (var o in objects)
        {
            unitWriter.WriteBsonObject(writer, o);
        }

        writer.WriteEndArray();
    }

    /// <summary>
    /// The original document and the original element IDs are written, not the cached clone. A
    /// document rebuilt from these bytes therefore keeps IDs that match the stored element IDs.
    /// </summary>
    private static void WriteDocumentViews(BsonDataWriter writer, UnitWriter unitWriter, IStorageUnit document, IEnumerable<IDocumentObjectView> views)
    {
        writer.WritePropertyName("document");
        unitWriter.WriteBsonObject(writer, document);

        writer.WritePropertyName("elementIDs");
        writer.WriteStartArray();
        foreach (var view in views)
        {
            writer.WriteValue(view.UntypedElement.ID.ToString());
        }

        writer.WriteEndArray();
    }

    /// <summary>
    /// Each file is stored as a byte property named by its storage object's ID string. The read
    /// path casts each property value back to byte[] under the same name.
    /// </summary>
    private static void WriteFiles(BsonDataWriter writer, IDictionary<IStorageObject, byte[]> fileMapping)
    {
        writer.WritePropertyName("files");
        writer.WriteStartObject();
        foreach (var (storageObject, file) in fileMapping)
        {
            writer.WriteProperty(storageObject.ID.ToString(), file);
        }

        writer.WriteEndObject();
    }

    public void SetText(string text)
    {
        systemClipboardProvider.SetText(text);
    }

    public string? GetText()
    {
        return systemClipboardProvider.GetText();
    }

    public void SetClipboard(string clipboardType, IModule originModule, IEnumerable<IDocumentObject> content)
    {
        var contentList = content.ToList();
        // Cloning and caching happen before serialization. The cache ID returned here is the one
        // written to the system clipboard, which ties the cache entry to this copy.
        var cacheID = this.CloneAndCacheContent(clipboardType, originModule, contentList);

        this.SetClipboard(clipboardType, cacheID, originModule, (writer, unitWriter) =>
        {
            WriteStorageObjects(writer, unitWriter, contentList);
        });
    }

    public void SetClipboard(string clipboardType, IModule originModule, IEnumerable<IDocumentObjectView> content)
    {
        var contentList = content.ToList();
        // With no views, the method returns without touching the system clipboard or the cache, so
        // whatever was copied before stays available.
        if (contentList.Count == 0)
        {
            return;
        }

        var document = contentList.First().UntypedElement.GetDocument();
        // The serialized form holds only one document, so views from a second document could not
        // be written. This is rejected rather than dropping those views.
        if (contentList.Any(v => v.UntypedElement.GetDocument() != document))
        {
            throw new ArgumentException($"All views to set to the clipboard should originate from the same document.");
        }

        var originalIDs = contentList.Select(v => v.UntypedElement.ID).ToArray();
        // The cache holds a clone of the document, whose element IDs differ from the originals.
        // CloneViews returns the remapped IDs that point into that clone.
        var (clonedDocument, clonedElementIDs) = CloneViews(document, originModule, originalIDs);
        var clonedClipboardDocument = new ClipboardDocumentWithViews(clonedDocument, clonedElementIDs);
        var cacheID = Guid.NewGuid();
        this.cache[clipboardType] = new ClipboardCache(cacheID, clonedClipboardDocument);

        this.SetClipboard(clipboardType, cacheID, originModule, (writer, unitWriter) =>
        {
            WriteDocumentViews(writer, unitWriter, document, contentList);
        });
    }

    public void SetClipboardWithFiles(string clipboardType, IModule originModule, IEnumerable<IStorageObject> content, IDictionary<IStorageObject, byte[]> fileMapping)
    {
        var contentList = content.ToList();
        var cacheId = CloneAndCacheContent(clipboardType, originModule, contentList, fileMapping);

        SetClipboard(clipboardType, cacheId, originModule, (writer, unitWriter) =>
        {
            WriteStorageObjects(writer, unitWriter, contentList);
            WriteFiles(writer, fileMapping);
        });
    }

    /// <summary>
    /// Clones each object into its own current container and pairs each clone with the file bytes
    /// of its original, when the mapping has an entry for it. Objects without an entry get no file,
    /// and a null mapping gives an empty one. Returns the new cache ID after replacing the cache
    /// entry for this type.
    /// </summary>
    private Guid CloneAndCacheContent(string clipboardType, IModule originModule, IEnumerable<IStorageObject> content, IDictionary<IStorageObject, byte[]>? fileMapping = null)
    {
        var cloner = new Cloner(Database.TypeCache);
        var clonedContentList = new List<IStorageObject>();
        var objectToFileMapping = new Dictionary<IStorageObject, byte[]>();
        foreach (var storageObject in content)
        {
            // One Cloner instance is shared across the whole list instead of a new one per object.
            var cloned = this.CloneObject(storageObject, cloner);
            clonedContentList.Add(cloned);
            if (fileMapping != null && fileMapping.TryGetValue(storageObject, out var file))
            {
                objectToFileMapping.Add(cloned, file);
            }
        }

        var cacheID = Guid.NewGuid();
        cache[clipboardType] = new ClipboardCache(cacheID, originModule, clonedContentList, objectToFileMapping);
        return cacheID;
    }

    /// <summary>
    /// For an object that is both a document object and a storage unit, a non-null document
    /// container wins over the unit's storage container. The method throws when neither is
    /// available, so CloneObject needs an explicit container for such objects.
    /// </summary>
    private static IStorageObject GetContainer(IStorageObject storageObject)
    {
        if (storageObject is IDocumentObject documentObject && documentObject.GetUntypedContainer() is var documentObjectContainer and not null)
        {
            return documentObjectContainer;
        }

        if (storageObject is IStorageUnit { StorageContainer: var unitContainer and not null })
        {
            return unitContainer;
        }

        throw new InvalidOperationException($"Unable to determine the container of storage object '{storageObject.GetType().FullName}'.");
    }

    /// <summary>
    /// Checks only the serialized content format. A clipboard that holds content without a cache ID
    /// still counts as having data, although the getters then return nothing.
    /// </summary>
    public bool HasData(string clipboardType)
    {
        return this.GetData(clipboardType) != null;
    }

    public (IEnumerable<IStorageObject>, Dictionary<IStorageObject, byte[]>) GetObjectsAndFilesFromClipboard(string clipboardType, IProject targetProject)
    {
        var cacheID = this.GetCacheIDFromClipboard(clipboardType);

        // No cache ID means the clipboard was not filled by this code for this type and version,
        // so an empty result is returned even if other data is present.
        if (cacheID == null)
        {
            return (Array.Empty<IStorageObject>(), []);
        }

        if (cache.TryGetValue(clipboardType, out var clipboardCache))
        {
            // The cached entry is queried with the ID read from the system clipboard. The cached
            // objects are cloned again on every paste, so the cached copies are never handed out
            // directly.
            if (clipboardCache.TryGetModule(cacheID.Value, out var originalModule)
                && clipboardCache.TryGetObjects(cacheID.Value, out var cachedObjects))
            {
                clipboardCache.TryGetFileMapping(cacheID.Value, out var fileMapping);
                // The cached mapping is keyed by object, while CloneObjectsAndFileMapping matches
                // by ID string. It is re-keyed here, for example from a cached object with ID X to
                // "X", so that its bytes follow X's clone.
                var fileMappingById = fileMapping?
                    .ToDictionary(kvp => kvp.Key.ID.ToString(), kvp => kvp.Value);

                var (cloned, clonedFileMapping) = CloneObjectsAndFileMapping(cachedObjects, originalModule, fileMappingById);
                return (cloned, clonedFileMapping);
            }
        }

        // This logic is typically hit when pasting in another instance of Studio Pro.
        var data = ReadData(clipboardType);

        // ReadData yields an empty JObject when the content bytes are missing. The lookups below
        // then return null, which leads to the empty result.
        var moduleName = (string?)data["moduleName"];
        var elementsData = data["objects"] as JArray;
        var filesData = data["files"] as JObject;
        // The file mapping is optional. When "files" is absent it stays null and no clone receives
        // file bytes.
        var idToFileMapping = filesData?.Properties().ToDictionary(p => p.Name, p => (byte[])p.Value);
        if (string.IsNullOrEmpty(moduleName) || elementsData == null)
        {
            return (Array.Empty<IStorageObject>(), []);
        }

        // The module is rebuilt from its name alone and placed in the target project. It serves as
        // the parent both for constructing the objects and for cloning them.
        var module = new Module(targetProject, moduleName);

        var unitLoader = new UnitContentsLoader(new DatabaseLog(), Database.TypeCache, true);
        var (storageObjects, objectToFileMapping) = CloneObjectsAndFileMapping(elementsData.OfType<JObject>().Select(obj => unitLoader.ConstructObject(module, obj)).ToList(), module, idToFileMapping);

        // The rebuilt content is cached under the cache ID already on the clipboard, so the next
        // paste of the same copy takes the cached branch.
        cache[clipboardType] = new ClipboardCache(cacheID.Value, module, storageObjects, objectToFileMapping!);
        return (storageObjects, objectToFileMapping);
    }

    /// <summary>
    /// Clones every object into the given module. Each clone receives the bytes whose key equals
    /// its original's ID string. Each object gets a fresh PointerEqualDictionary, so no
    /// clone-tracking state is carried from one object to the next.
    /// </summary>
    private static (IList<IStorageObject> StorageObjects, Dictionary<IStorageObject, byte[]> ObjectToFileMapping) CloneObjectsAndFileMapping(IEnumerable<IStorageObject> storageObjects, IModule module, IDictionary<string, byte[]>? idToFileMapping)
    {
        var cloner = new Cloner(Database.TypeCache);
        var objectToFileMapping = new Dictionary<IStorageObject, byte[]>();
        // ToList forces the lazy Select to run here, so the file mapping is complete by the time
        // the tuple is returned.
        return (storageObjects.Select(storageObject =>
                {
                    var cloned = cloner.Clone(storageObject, module, module.GetType(), new PointerEqualDictionary(), false);
                    if (idToFileMapping != null && idToFileMapping.TryGetValue(storageObject.ID.ToString(), out var file))
                    {
                        objectToFileMapping.Add(cloned, file);
                    }
                    return cloned;
                }).ToList(),
            objectToFileMapping);
    }

    public IStorageObject? GetSingleObjectFromClipboard(string clipboardType, IStorageObject container)
    {
        var original = this.GetSingleObject(clipboardType, container);
        return original == null
            ? null
            : this.CloneObject(original, container: container);
    }

    /// <summary>
    /// The callback judges the uncloned object, so checking whether a paste is possible creates no
    /// copy.
    /// </summary>
    public bool CanPasteObjectFromClipboard(string clipboardType, IStorageObject container, Func<IStorageObject, bool> canPasteCallback)
    {
        var original = this.GetSingleObject(clipboardType, container);
        return original != null && canPasteCallback(original);
    }

    /// <summary>
    /// Returns the cached or rebuilt original without cloning. Callers decide whether to clone it.
    /// </summary>
    private IStorageObject? GetSingleObject(string clipboardType, IStorageObject container)
    {
        var cacheID = this.GetCacheIDFromClipboard(clipboardType);

        if (cacheID == null)
        {
            return default;
        }

        if (cache.TryGetValue(clipboardType, out var clipboardCache) && clipboardCache.TryGetObjects(cacheID.Value, out var storageObjects))
        {
            // SingleOrDefaultSafe is applied to the cached list, so this single-object API works
            // on single-object content from any copy method.
            return storageObjects.SingleOrDefaultSafe();
        }

        // This logic is typically hit when pasting in another instance of Studio Pro.
        var data = this.ReadData(clipboardType);

        // The fallback reads only "objects", so content that was copied as document views yields
        // null here.
        if (data["objects"] is not JArray { } elementsArray)
        {
            return null;
        }

        if (elementsArray.SingleOrDefaultSafe() is not JObject { } elementObject)
        {
            return null;
        }

        var unitLoader = new UnitContentsLoader(new DatabaseLog(), Database.TypeCache, true);
        // The object is constructed directly under the paste target's container, not under a
        // rebuilt module as in the list path.
        var storageObject = unitLoader.ConstructObject(container, elementObject);
        var elementModuleName = (string)data["moduleName"]!;
        // This module has no project. It only records the origin module's name in the cache entry.
        var elementModule = new Module(null, elementModuleName);

        cache[clipboardType] = new ClipboardCache(cacheID.Value, elementModule, [storageObject]);
        return storageObject;
    }

    /// <summary>
    /// Clones inside a global transaction. The container defaults to the object's own container,
    /// found through GetContainer, so a clone without an explicit target lands next to its
    /// original.
    /// </summary>
    private IStorageObject CloneObject(IStorageObject storageObject, Cloner? cloner = null, IStorageObject? container = null)
    {
        cloner ??= new Cloner(Database.TypeCache);
        return globalTransactionManager.JustDo(() =>
            {
                container ??= GetContainer(storageObject);
                return cloner.Clone(
                    storageObject,
                    container,
                    container.GetType(),
                    new PointerEqualDictionary(),
                    false);
            }
        );
    }

    /// <summary>
    /// Every call returns a fresh clone of the cached document, with element IDs remapped to that
    /// clone, under the module of the cached document itself.
    /// </summary>
    public ClipboardDocumentWithViews? GetViewsFromClipboard(string clipboardType, IProject targetProject)
    {
        var document = this.GetViews(clipboardType, targetProject);
        return document == null
            ? null
            : CloneViews(document.Document, document.Document.GetModule(), document.ElementIDs);
    }

    public bool CanPasteViewsFromClipboard(string clipboardType, IProject targetProject, Func<ClipboardDocumentWithViews, bool> canPasteCallback)
    {
        var document = GetViews(clipboardType, targetProject);
        return document != null && canPasteCallback(document);
    }

    /// <summary>
    /// Returns the cached document or one rebuilt from BSON, with no extra clone. Callers that
    /// paste clone it first, and callers that only test pastability do not.
    /// </summary>
    private ClipboardDocumentWithViews? GetViews(string clipboardType, IProject targetProject)
    {
        var cacheID = this.GetCacheIDFromClipboard(clipboardType);

        if (cacheID == null)
        {
            return default;
        }

        if (cache.TryGetValue(clipboardType, out var clipboardCache) && clipboardCache.TryGetViews(cacheID.Value, out var clipboardDocumentWithViews))
        {
            return clipboardDocumentWithViews;
        }

        // This logic is typically hit when pasting in another instance of Studio Pro.
        var data = this.ReadData(clipboardType);

        var moduleName = (string?)data["moduleName"];
        if (string.IsNullOrEmpty(moduleName) ||
            data["document"] is not JObject documentObject ||
            data["elementIDs"] is not JArray elementIDsArray)
        {
            return null;
        }

        // Null entries are skipped. Any non-null string that is not a valid GUID makes Guid.Parse
        // throw.
        var elementIDs = elementIDsArray.SelectNotNull(jt => jt.Value<string>()).Select(Guid.Parse).ToArray();
        var module = new Module(targetProject, moduleName);
        var unitLoader = new UnitContentsLoader(new DatabaseLog(), Database.TypeCache, true);
        // The document is built from the original serialized document, so the parsed element IDs
        // refer to elements inside it.
        var clipboardDocument = new ClipboardDocumentWithViews((IDocument)unitLoader.ConstructObject(module, documentObject), elementIDs);

        // Rebuilt views are cached under the clipboard's cache ID, so a later paste of the same
        // copy reuses them.
        cache[clipboardType] = new ClipboardCache(cacheID.Value, clipboardDocument);
        return clipboardDocument;
    }

    /// <summary>
    /// Clones the document and translates element IDs into the clone. For example, if an element
    /// with ID A is cloned to an element with ID B, an input of [A] yields [B].
    /// </summary>
    private static ClipboardDocumentWithViews CloneViews(IDocument document, IModule module, Guid[] elementIDs)
    {
        var cloner = new Cloner(Database.TypeCache);
        var pointerEqualDictionary = new PointerEqualDictionary();
        var clonedDocument = (IDocument)cloner.Clone(document, module, module.GetType(), pointerEqualDictionary, false);

        // The cloner records each original and its clone in this dictionary, which gives a map
        // from original ID to clone ID.
        var guidMapping = pointerEqualDictionary.ToDictionary(p => p.Key.ID, p => p.Value.ID);
        // An ID with no entry in the mapping makes the dictionary indexer throw
        // KeyNotFoundException.
        var clonedElementIDs = elementIDs.Select(id => guidMapping[id]).ToArray();

        return new ClipboardDocumentWithViews(clonedDocument, clonedElementIDs);
    }

    private Guid? GetCacheIDFromClipboard(string clipboardType)
    {
        var cacheIDbytes = systemClipboardProvider.GetData(GetCacheClipboardType(clipboardType));
        // The GUID is rebuilt from the exact bytes that SetData wrote with ToByteArray.
        return cacheIDbytes == null
            ? null
            : new Guid(cacheIDbytes);
    }

    private JObject ReadData(string clipboardType)
    {
        // An empty JObject, instead of null, lets callers index it without first checking whether
        // the content exists.
        if (GetData(clipboardType) is not { } bytes)
        {
            return new JObject();
        }

        return ContentsUtil.ParseBson(bytes);
    }

    private byte[]? GetData(string clipboardType)
    {
        return systemClipboardProvider.GetData(GetClipboardType(clipboardType));
    }

    /// <summary>
    /// Stores `serializedContent` to the system clipboard, as bytes,
    /// together with the cache ID under which the content is cached internally.
    /// </summary>
    /// <param name="cacheID">The ID of the internally cached content.</param>
    /// <param name="serializedContent">The raw serialized content which is actually added to the clipboard.</param>
    private void SetData(string clipboardType, Guid cacheID, byte[] serializedContent)
    {
        // The cache ID and the content go to two separate formats. Readers fetch the ID first and
        // read the content bytes only when the cache cannot supply the data.
        systemClipboardProvider.SetData(cacheID.ToByteArray(), GetCacheClipboardType(clipboardType));
        systemClipboardProvider.SetData(serializedContent, GetClipboardType(clipboardType));
    }

    private void ClearCache()
    {
        cache.Clear();
    }

    /// <summary>
    /// Returns the full clipboard type name, e.g.
    /// given the version "9.0.0.10-make-data-fun" and type "zenranix/microflow-elements",
    /// the combined type will be "Zenranix Studio Pro 9.0.0.10-make-data-fun zenranix/microflow-elements",
    /// so that it will not be recognized by code meant for other Zenranix versions.
    /// </summary>
    private static string GetClipboardType(string clipboardType)
    {
        // The real modeler version is part of the format name, so only code with the same version
        // sees content copied here.
        return $"Zenranix Studio Pro {ModelerVersion.GetRealVersion()} {clipboardType}";
    }

    /// <summary>
    /// Returns the full clipboard type name containing the cache ID, e.g.
    /// given the version "9.0.0.10-make-data-fun" and type "zenranix/microflow-elements",
    /// the combined type will be "Zenranix Studio Pro 9.0.0.10-make-data-fun zenranix/microflow-elements CacheID",
    /// so that it will not be recognized by code meant for other Zenranix versions.
    /// </summary>
    private static string GetCacheClipboardType(string clipboardType)
    {
        //It's important that this function does not return a prefix of any other clipboardtype e.g. the clipboardtype of an ancestor class.
        //In that case getData will get the celltype of the ancestor class instead of this class.
        return $"{GetClipboardType(clipboardType)} CacheID";
    }
}
