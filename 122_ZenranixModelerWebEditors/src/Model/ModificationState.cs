using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;

namespace Zenranix.Modeler.WebEditors.Model;

/// <summary>
///     Temporary state holder that will hold on to new elements until they have been properly inserted.
///     Ensures that element insertion is 2-phase: first recreate then attach.
/// </summary>
internal record ModificationState(IStorageUnit Unit)
{
    // Elements are inserted first, they remain in these dictionaries until they their
    // contents are attached and post processed.

    // Items that have been recently constructed
    private readonly Dictionary<Guid, Func<IStorageObject, IDocumentObject>> newElements = [];

    // Items that have been recently removed
    private readonly Dictionary<Guid, IDocumentObject> detachedElements = [];

    private readonly Dictionary<Guid, (IDocumentObject, bool)> postProcesses = [];

    // Property setters that resolve 'byid' properties
    private readonly List<Action> resolveByIdProperties = [];

    public bool AddNewElement(Guid elementId, Func<IStorageObject, IDocumentObject> constructor) => newElements.TryAdd(elementId, constructor);

    public bool AddDetachedElement(IDocumentObject element) => detachedElements.TryAdd(element.ID, element);

    public void RemoveElement(IDocumentObject element)
    {
        newElements.Remove(element.ID);
        detachedElements.Remove(element.ID);
    }

    public IDocumentObject? GetExistingElement(Guid elementId) => Unit.GetAllStorageObjects<IDocumentObject>().FirstOrDefault(o => o.ID == elementId);

    public IStorageObject? GetExistingStorageObject(Guid storageObjectId) => Unit.GetAllStorageObjects<IStorageObject>().FirstOrDefault(o => o.ID == storageObjectId);

    public IDocumentObject GetElementForInsertion(Guid elementId, IStorageObject container)
    {
        // Lookup order is: already in the unit, then removed during this edit, then newly
        // constructed. Only the last counts as new.
        if (GetExistingElement(elementId) is { } existing)
        {
            // TryAdd keeps the first entry, so an element requested twice is post-processed once,
            // with its first flag.
            postProcesses.TryAdd(existing.ID, (existing, false));
            return existing;
        }

        if (detachedElements.Remove(elementId, out var detached))
        {
            postProcesses.TryAdd(detached.ID, (detached, false));
            return detached;
        }

        // Removing the constructor means it runs at most once per id.
        if (!newElements.Remove(elementId, out var constructor))
        {
            throw new ArgumentException($"Could not find element with id '{elementId}'");
        }
        var constructed = constructor(container);
        postProcesses.TryAdd(constructed.ID, (constructed, true));
        return constructed;
    }

    public void ResolveByIdProperty(IDocumentObject instance, ICachedProperty prop, Guid id)
    {
        // Deferred so that the target may be inserted later in the same edit. It is looked up only
        // in the unit, so it must be attached by the time PostProcessElements runs, or this
        // throws.
        resolveByIdProperties.Add(() =>
        {
            var target = GetExistingElement(id) ?? throw new ArgumentException($"Could not resolve by-id '{id}'");
            prop.Property.SetValue(instance, target);
        });
    }

    public void PostProcessElements(IList<IPostInsertHandler> handlers)
    {
        // Resolve 'byId' properties
        foreach (var resolve in resolveByIdProperties)
        {
            resolve();
        }
        // Handler 'post inserted update' logic
        foreach (var (element, isNew) in postProcesses.Values)
        {
            handlers
                .Where(h => h.CanHandle(element))
                .ForEach(h => h.OnPostInsert(element, isNew));
        }
    }
};

/// <summary>
/// The Dictionary method ModificationState calls that net48 lacks (Remove with the removed value),
/// with the same meaning as on newer frameworks (TryAdd is DictionaryUtil's).
/// </summary>
internal static class ModificationStateDictionaryExtensions
{
    public static bool Remove<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, out TValue value)
    {
        return dictionary.TryGetValue(key, out value) && dictionary.Remove(key);
    }
}
