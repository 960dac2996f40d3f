/*
 * Applies batches of web-editor model modifications to a single storage unit, and creates or
 * deletes whole units (documents or folders). HandleModifications resolves the one unit a batch
 * targets and runs each modification against a shared ModificationState inside an undo
 * transaction. It rolls back on the first failure or exception, and otherwise post-processes the
 * state and commits. New objects are built from JSON by CreateElement and FillProperties, which
 * match JSON keys to properties by their SDK name through the type cache and recurse into child
 * lists. CreateUnit and DeleteUnit also persist through the storage UI and raise project
 * notifications.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Nodes;
using System.Collections.Immutable;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.WebEditors.Common;
using Zenranix.Modeler.WebEditors.Utility;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.WebEditors.Model;

public class ModelModificationHandler
{
    private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

    private readonly ITypeCache typeCache;
    private readonly IMergingDocumentsManager mergingDocumentsManager;
    private readonly IList<IPostInsertHandler> postInsertHandlers;
    private readonly IStorageUI storageUI;
    private readonly IFileSystemUpdater fileSystemUpdater;
    private readonly IProjectManager projectManager;
    /// <summary>
    /// Held for the whole of each HandleModifications batch, so two batches on this handler never
    /// interleave their states and transactions.
    /// </summary>
    private readonly object handlerLock = new object();

    public ModelModificationHandler(ITypeCache typeCache, IMergingDocumentsManager mergingDocumentsManager, IEnumerable<IPostInsertHandler> postInsertHandlers, IStorageUI storageUI, IFileSystemUpdater fileSystemUpdater, IProjectManager projectManager)
    {
        this.typeCache = typeCache;
        this.mergingDocumentsManager = mergingDocumentsManager;
        // Materialized once here so every batch reuses the same handler list.
        this.postInsertHandlers = postInsertHandlers.ToList();
        this.storageUI = storageUI;
        this.fileSystemUpdater = fileSystemUpdater;
        this.projectManager = projectManager;
    }

    public bool HandleModifications(IProject project, Guid contextId, ICollection<ModelModification> modifications)
    {
        // CreateElement contributes Guid.Empty and is filtered out, so creations don't count as a
        // target unit. Example: SetProperty on unit A twice plus one CreateElement yields the set
        // {A}, while a batch of only creations yields an empty set and is rejected below.
        var unitIds = modifications.Select(m => m switch
            {
                ModelModification.CreateElement => Guid.Empty,
                ModelModification.RemoveElement remove => remove.UnitId,
                ModelModification.InsertElement insert => insert.UnitId,
                ModelModification.SetProperty set => set.UnitId,
                _ => Guid.Empty
            })
            .Where(id => id != Guid.Empty).ToSet();

        // Batches naming no unit or several distinct units are rejected before anything is
        // changed.
        if (unitIds.Count != 1)
        {
            return false;
        }

        var unitId = unitIds.First();
        // The document held by the merging documents manager is preferred; otherwise the project's
        // storage units are scanned by ID.
        var unit = mergingDocumentsManager.TryGetDocument(unitId, out var document) ? document : project.GetAllStorageObjects<IStorageUnit>().FirstOrDefault(doc => doc.ID == unitId);

        if (unit is null)
        {
            return false;
        }

        // A unit that is not an IDocument accepts only a batch of exactly one SetProperty.
        if (unit is not IDocument && (modifications.Count > 1 || modifications.First() is not ModelModification.SetProperty))
        {
            return false;
        }

        lock (handlerLock)
        {
            var state = new ModificationState(unit);

            // When the unit provides no undo manager, transaction is null and the Rollback and
            // Commit calls below are skipped.
            var transaction = (unit as IUndoManagerProvider)?.GetUndoManager()?.BeginTransaction("canvas modifications", ChangeSource.WebModel(contextId));

            try
            {
                // All stops at the first modification returning false, so later ones are never
                // attempted and the earlier ones are rolled back.
                if (!modifications.All(modification => modification switch
                    {
                        ModelModification.CreateElement createElement => PrepareNewElement(createElement.ElementJson, state),
                        ModelModification.RemoveElement remove => RemoveElement(remove.ElementId, state),
                        ModelModification.InsertElement insert => InsertElement(insert, state),
                        ModelModification.SetProperty set => SetPropertyValue(set, state),
                        _ => false
                    }))
                {
                    transaction?.Rollback();
                    return false;
                }

                // Runs only after every modification succeeded and before Commit, so changes made
                // by the post-insert handlers are part of the same transaction.
                state.PostProcessElements(postInsertHandlers);

                transaction?.Commit();

                return true;
            }
            catch (Exception exception)
            {
                // Exceptions, such as the ArgumentException thrown by CreateElement for missing
                // $ID or $Type, are logged and reported as a plain false.
                logger.ErrorException("Error while processing model operations", exception);

                transaction?.Rollback();

                return false;
            }
        }
    }

    private bool PrepareNewElement(JsonObject elementJson, ModificationState state)
    {
        // Both $ID (as a Guid) and $Type must be present. The result is whatever the state returns
        // when registering the id with a factory that builds the element for a given container.
        if (!elementJson["$ID"].TryParseGuid(out var id) || !elementJson["$Type"].TryGetValue<string>(out var type))
        {
            return false;
        }

        return state.AddNewElement(id, container => CreateElement(elementJson, container, state));
    }

    private bool InsertElement(ModelModification.InsertElement insertElement, ModificationState state)
    {
        // The target container must already be known to the state. An unknown ContainerId fails
        // the batch.
        var container = state.GetExistingElement(insertElement.ContainerId);

        if (container is null)
        {
            return false;
        }

        var element = state.GetElementForInsertion(insertElement.ElementId, container);
        // The containment property is matched by SDK name and must be a list, since insertion is
        // by index.
        var containmentProperty = typeCache.GetCachedType(container.GetType()).GetProperties(StoragePropertyType.All, StorageMoment.All, true).SingleOrDefaultSafe(p => p.Attribute.SdkName == insertElement.PropertyName);

        if (containmentProperty is not { IsList: true })
        {
            return false;
        }

        // The element is detached from its current parent first. This fails when it sits in a
        // required single-valued property.
        if (!RemoveFromParent(element, state))
        {
            return false;
        }

        var list = (System.Collections.IList)containmentProperty.Property.GetValue(container)!;
        list.Insert(insertElement.Index, element);

        // A public property named Container whose type accepts this container is looked up by
        // reflection and set. When none exists, only the list holds the link.
        var containerProperty = element.GetType().GetProperties().FirstOrDefault(m => m.Name == "Container" && m.PropertyType.IsInstanceOfType(container));

        if (containerProperty is not null)
        {
            containerProperty.SetValue(element, container);
        }

        return true;
    }

    private bool RemoveElement(Guid elementId, ModificationState state)
    {
        var element = state.GetExistingElement(elementId);
        // Fails for unknown ids, and also when the element cannot be detached.
        return element is not null && RemoveFromParent(element, state);
    }

    private bool SetPropertyValue(ModelModification.SetProperty setProperty, ModificationState state)
    {
        var instance = state.GetExistingStorageObject(setProperty.ContainerId);
        // The property is only looked up when the instance exists, matched by SDK name among all
        // storage properties of its runtime type.
        var property = instance is not null ? typeCache.GetCachedType(instance.GetType()).GetProperties(StoragePropertyType.All, StorageMoment.All, true).SingleOrDefaultSafe(p => p.Attribute.SdkName == setProperty.PropertyName) : null;

        if (instance is null || property is null)
        {
            return false;
        }

        SetPropertyValue(instance, property, setProperty.Value, state);
        return true;
    }

    private bool RemoveFromParent(IDocumentObject instance, ModificationState state)
    {
        // An element with no container, or one whose containment property cannot be determined,
        // counts as already removed and is not recorded as detached.
        var container = instance.GetUntypedContainer();

        if (container is null)
        {
            return true;
        }

        if (!TryGetContainmentProperty(container, instance, out var containmentProperty))
        {
            return true;
        }

        // A required single-valued slot cannot be emptied, so removal fails rather than leaving it
        // null.
        if (!containmentProperty.IsList && IsRequiredProperty(containmentProperty))
        {
            return false;
        }

        if (containmentProperty.IsList)
        {
            ((System.Collections.IList)containmentProperty.Property.GetValue(container)!).Remove(instance);
        }
        else
        {
            containmentProperty.Property.SetValue(container, null);
        }

        // Only elements actually taken out of a parent reach the state's detached set.
        return state.AddDetachedElement(instance);
    }

    /// <summary>
    /// Turns the InvalidOperationException from the type cache into a false result, for the case
    /// where no containment relation is found.
    /// </summary>
    private bool TryGetContainmentProperty(IStorageObject container, IStorageObject containee, [NotNullWhen(true)] out ICachedProperty? cachedProperty)
    {
        cachedProperty = null;

        try
        {
            cachedProperty = typeCache.GetContainmentProperty(container, containee);
            return true;
        }
        catch (InvalidOperationException)
        {
            return false;
        }
    }

    public IStorageUnit CreateUnit(IProject project, Guid containerId, JsonObject unitJson)
    {
        // The container must be a folder in this project. Unlike HandleModifications, failures
        // here throw instead of returning false.
        var container = project.GetAllStorageObjects<IFolder>().FirstOrDefault(m => m.ID == containerId);

        if (container is null)
        {
            throw new ArgumentException("Container not found");
        }

        if (!unitJson["$ID"].TryParseGuid(out var id) || !unitJson["$Type"].TryGetValue<string>(out var type))
        {
            throw new ArgumentException("$ID and/or $Type are missing");
        }

        // The type lookup and the checks above sit outside the try, so their exceptions propagate
        // without being logged here.
        var cachedType = typeCache.GetCachedTypeFromSdkName(type);

        try
        {
            var unitInstance = cachedType.CreateInstance(container, container.GetType());
            var unit = unitInstance as IStorageUnit;

            if (unit is null)
            {
                throw new InvalidOperationException($"'{type}' is not of type unit");
            }

            unit.ID = id;

            // Documents get their properties filled with a dedicated state and are added to the
            // folder before post-processing. Folders only take an optional "name", where a JSON
            // null becomes the empty string.
            switch (unitInstance)
            {
                case INamedDocument document:
                    var state = new ModificationState(document);
                    FillProperties(document, unitJson, cachedType, state);

                    container.AddDocument(document, raiseStructureChanged: true);
                    state.PostProcessElements(postInsertHandlers);
                    break;
                case IConcreteFolder folder:
                    if (unitJson.TryGetPropertyValue("name", out var name))
                    {
                        folder.Name = name?.GetValue<string>() ?? string.Empty;
                    }

                    container.AddFolder(folder);
                    break;
                default:
                    throw new InvalidOperationException($"Couldn't create instance of unit '{cachedType.Type.Name}' for container '{container.GetType().Name}'");
            }

            // Persisted only after the unit is attached to its folder.
            this.storageUI.SaveUnit(project, unit, new SilentProgressInfo());

            return unit;
        }
        catch (Exception exception)
        {
            logger.ErrorException($"Error while creating unit of type {unitJson["$Type"]}", exception);
            // Logged with the raw $Type node, then rethrown unchanged to the caller.
            throw;
        }
    }

    public void DeleteUnit(IProject project, IStorageUnit unit)
    {
        var busyContext = new SilentProgressInfo();
        // Storage deletion and the file-system update run before the in-memory removal. An
        // unsupported unit type therefore throws only after both have happened.
        this.storageUI.DeleteUnit(project, unit, busyContext);
        this.fileSystemUpdater.UpdateForDelete(unit);

        switch (unit)
        {
            case INamedDocument document:
                document.Delete();
                break;
            case IConcreteFolder folder:
                folder.Container.RemoveFolder(folder);
                break;
            default:
                throw new InvalidOperationException("Couldn't delete unit of type " + unit.GetType().Name);
        }

        // The project-file and structure notifications are raised last, after the unit is gone
        // from the model.
        this.projectManager.RaiseProjectFileChanged(busyContext);
        project.RaiseStructureChanged();
    }

    /// <summary>
    /// Throws where PrepareNewElement returns false, so a malformed nested child aborts the whole
    /// batch through the catch in HandleModifications.
    /// </summary>
    private IDocumentObject CreateElement(JsonObject elementJson, IStorageObject container, ModificationState state)
    {
        if (!elementJson["$ID"].TryParseGuid(out var id) || !elementJson["$Type"].TryGetValue<string>(out var type))
        {
            throw new ArgumentException("id and/or type missing");
        }

        var cachedType = typeCache.GetCachedTypeFromSdkName(type);

        // The instance is created for the given container's type and must be an IDocumentObject.
        if (cachedType.CreateInstance(container, container.GetType()) is not IDocumentObject instance)
        {
            throw new InvalidOperationException($"Couldn't create instance of '{cachedType.Type.Name}' for container '{container.GetType().Name}'");
        }

        instance.ID = id;
        FillProperties(instance, elementJson, cachedType, state);
        return instance;
    }

    /// <summary>
    /// Keys starting with "$" and keys matching no SDK property name are skipped. Example:
    /// {"$ID":…, "$Type":…, "name":"A", "items":[{…}]} sets name through SetPropertyValue and
    /// rebuilds items from its array.
    /// </summary>
    private void FillProperties(IDocumentObject instance, JsonObject elementJson, ICachedType cachedType, ModificationState state)
    {
        foreach (var (propertyName, node) in elementJson)
        {
            if (propertyName.StartsWith("$"))
            {
                continue;
            }

            var cachedProperty = cachedType.GetProperties(StoragePropertyType.All, StorageMoment.All, true).SingleOrDefaultSafe(p => p.Attribute.SdkName == propertyName);

            if (cachedProperty is null)
            {
                continue;
            }

            if (cachedProperty.IsList)
            {
                // A list property expects a JSON array, and a non-array node fails this cast.
                var jsonArray = (JsonArray)node!;
                var list = (System.Collections.IList)cachedProperty.Property.GetValue(instance)!;
                // Existing entries are cleared, so the JSON array replaces the list rather than
                // extending it.
                list.Clear();

                foreach (var element in jsonArray)
                {
                    // Items whose element type the type cache knows are built recursively with
                    // this instance as container. Other items are converted as plain values.
                    list.Add(typeCache.HasType(cachedProperty.ElementType) ? CreateElement((JsonObject)element!, instance, state) : ModelSerializationHelpers.ConvertJsonToPropertyValue(typeCache, instance, cachedProperty, element));
                }
            }
            else
            {
                SetPropertyValue(instance, cachedProperty, node, state);
            }
        }
    }

    private void SetPropertyValue(IStorageObject instance, ICachedProperty prop, JsonNode? node, ModificationState state)
    {
        // A null node for a required property throws. See IsRequiredProperty for which properties
        // count as required.
        if (IsRequiredProperty(prop) && node is null)
        {
            throw new ArgumentException("Cannot unset required property");
        }

        // Model-typed values are given either as an inline JSON object, which creates a new
        // element, or as a bare Guid naming an existing one.
        if (node is not null && typeCache.HasType(prop.ElementType) && instance is IDocumentObject documentObject)
        {
            Guid elementId;

            if (node is JsonObject child)
            {
                // The inline child is registered as a new element first, so its id can be resolved
                // from the state just below. The success flag is not checked here.
                PrepareNewElement(child, state);

                if (!child["$ID"].TryParseGuid(out elementId))
                {
                    throw new ArgumentException("id missing");
                }
            }
            else
            {
                elementId = node.GetValue<Guid>();
            }

            // A primitive model-typed property holds a by-id reference, which is resolved through
            // the state. Otherwise the element is contained directly and obtained for insertion
            // under this instance.
            if (prop.IsPrimitive)
            {
                state.ResolveByIdProperty(documentObject, prop, elementId);
            }
            else
            {
                prop.Property.SetValue(documentObject, state.GetElementForInsertion(elementId, instance));
            }

            return;
        }

        // All remaining values are converted from JSON as plain values, including a null node for
        // a non-required property.
        prop.Property.SetValue(instance, ModelSerializationHelpers.ConvertJsonToPropertyValue(this.typeCache, instance, prop, node));
    }

    private bool IsRequiredProperty(ICachedProperty prop)
    {
        // For model-typed properties, only non-optional references stored by id count as required.
        // A contained child may always be removed.
        if (typeCache.HasType(prop.ElementType))
        {
            return prop.IsPrimitive && !prop.Attribute.Optional;
        }

        // Otherwise only non-optional byte arrays and identifiers are required. A non-optional
        // string, for example, still accepts null.
        var primitive = prop.ElementType == typeof(byte[]);
        var reference = typeof(IIdentifier).IsAssignableFrom(prop.ElementType);

        return !prop.Attribute.Optional && (primitive || reference);
    }
}
