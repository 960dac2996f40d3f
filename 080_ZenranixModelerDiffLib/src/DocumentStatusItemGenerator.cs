/*
 * Converts structured differences into modification rows and the property-level status items
 * listed under them. For each top-level difference it picks the row's status from the difference
 * kind, and for changes and moves it gathers items from the difference's own low-level changes
 * plus those found by recursing through nested subdifferences. During that recursion it carries a
 * property path, one step per container property, which is rendered as the item's property name.
 * Typed objects are looked up in the new version first and then in the base version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Diffing;
using Zenranix.Modeler.DiffLib.Status;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.DiffLib;

class DocumentStatusItemGenerator
{

    readonly IPropertyPathRenderer propertyPathRenderer;
    readonly IReadOnlyDictionary<Guid, MprObject> baseDict;
    readonly IReadOnlyDictionary<Guid, IStorageObject> baseTypedDict;
    readonly IReadOnlyDictionary<Guid, MprObject> newDict;
    readonly IReadOnlyDictionary<Guid, IStorageObject> newTypedDict;

    public DocumentStatusItemGenerator(IPropertyPathRenderer propertyPathRenderer, IReadOnlyDictionary<Guid, MprObject> baseDict,
        IReadOnlyDictionary<Guid, IStorageObject> baseTypedDict, IReadOnlyDictionary<Guid, MprObject> newDict,
        IReadOnlyDictionary<Guid, IStorageObject> newTypedDict)
    {
        this.propertyPathRenderer = propertyPathRenderer;
        this.baseDict = baseDict;
        this.baseTypedDict = baseTypedDict;
        this.newDict = newDict;
        this.newTypedDict = newTypedDict;
    }

    public IReadOnlyList<ModificationRow> GenerateItems(IEnumerable<StructuredDifference> differences)
    {
        var result = new List<ModificationRow>();
        foreach (var difference in differences)
        {
            // The item sequence is deferred, so for Create and Delete rows, which are built
            // without it, no items are computed; only SearchTypedObject runs eagerly here.
            IEnumerable<ObjectStatusItem> items =
                this.GenerateLowLevelDifferences(difference, [])
                    .Concat(this.GenerateItemsForSubdifferences(
                            SearchTypedObject(difference.ID),
                            difference.Subdifferences
                        )
                    );

            switch (difference.GetKind())
            {
                // Create and Change look the ID up only in newTypedDict, Delete and Move only in
                // baseTypedDict; the indexer throws KeyNotFoundException if that version lacks the
                // ID.
                case StructuredDifferenceKind.Create:
                    result.Add(new ModificationRow(this.newTypedDict[difference.ID], DocumentStatusKind.Added));
                    break;
                case StructuredDifferenceKind.Delete:
                    result.Add(new ModificationRow(this.baseTypedDict[difference.ID], DocumentStatusKind.Removed));
                    break;
                case StructuredDifferenceKind.Change:
                    result.Add(new ModificationRow(this.newTypedDict[difference.ID], DocumentStatusKind.Modified, items));
                    break;
                case StructuredDifferenceKind.Move:
                    result.Add(new ModificationRow(this.baseTypedDict[difference.ID], DocumentStatusKind.Moved, items));
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        return result;
    }

    /// <summary>
    /// Each subdifference starts a one-step path from the document object through the property name
    /// and list index that hold the nested object, and its items come from the recursive walk
    /// below.
    /// </summary>
    IEnumerable<ObjectStatusItem> GenerateItemsForSubdifferences(
        IStorageObject documentObject,
        IEnumerable<Subdifference> subdifferences
    )
    {
        return subdifferences.SelectMany(
            s =>
                this.GenerateItemsForStructuredDifference(
                    s.Difference,
                    [new PropertyPathStep(documentObject, s.PropertyName, s.ListIndex)]
                )
        );
    }

    IEnumerable<ObjectStatusItem> GenerateItemsForStructuredDifference(
        StructuredDifference difference,
        IReadOnlyList<IPropertyPathStep> renderPath)
    {
        var result = new List<ObjectStatusItem>();
        // documentObject owns the next path step for every child; it is null when neither version
        // holds the ID.
        var documentObject = this.SearchTypedObject(difference.ID);
        // Created or deleted nested objects add no property items of their own, but their
        // subdifferences are still walked.
        if((difference.GetKind() is not
                (StructuredDifferenceKind.Create or StructuredDifferenceKind.Delete))
            )
        {
            result.AddRange(this.GenerateLowLevelDifferences(difference, renderPath));
        }

        // Example: document D has a subdifference on property Items at index 2 for object A, and A
        // has one on Child for object B; B's items get the path [D.Items[2], A.Child], to which
        // the changed property's own step is appended later.
        result.AddRange(difference
            .Subdifferences
            .SelectMany(subdifference => this.GenerateItemsForStructuredDifference(
                subdifference.Difference,
                AddStep(
                    renderPath,
                    documentObject,
                    subdifference.PropertyName,
                    subdifference.ListIndex)
            )
        ));

        return result;
    }

    IEnumerable<ObjectStatusItem> GenerateLowLevelDifferences(StructuredDifference diff, IReadOnlyList<IPropertyPathStep> renderPath)
    {
        return diff
            .Differences
            .DistinctBy(lowLevelDiff => lowLevelDiff is IMergeableListDifference mld ? (mld.ID, mld.PropertyName) : (object)lowLevelDiff)
            .Select(lowLevelDiff => this.GenerateItemForIDifference(lowLevelDiff, renderPath))
            .Values();
    }

    Option<ObjectStatusItem> GenerateItemForIDifference(IDifference diff,
        IEnumerable<IPropertyPathStep> pathSoFar)
    {
        // TryGetValue leaves the out variable null when the ID is absent, so any of these four may
        // be null, for example the base objects of a newly created object.
        this.baseDict.TryGetValue(diff.ID, out var baseObj);
        this.newDict.TryGetValue(diff.ID, out var newObj);
        this.baseTypedDict.TryGetValue(diff.ID, out var baseTypedObj);
        this.newTypedDict.TryGetValue(diff.ID, out var newTypedObj);

        if (diff is PropertyChangeDifference propertyChangeDifference)
        {
            // A property change needs the object in the new version; ThrowIfNull throws if it is
            // missing.
            var property = newObj.ThrowIfNull().GetProperty(propertyChangeDifference.PropertyName);
            var propertyPath = AddStep(pathSoFar, newTypedObj.ThrowIfNull(), propertyChangeDifference.PropertyName);
            return new ObjectStatusItem
            {
                PropertyName = propertyPathRenderer.Render(propertyPath),
                BaseValue = baseTypedObj == null ? Resources.PropertyValueNotPresent : PropertyValueRenderer.GetPropertyValue(baseObj, propertyChangeDifference.PropertyName, this.baseTypedDict),
                NewValue = PropertyValueRenderer.GetPropertyValue(newObj, propertyChangeDifference.PropertyName, this.newTypedDict, baseObj),
                // the property is mergeable and is also NOT a reference
                IsPurelyVisual = property.IsMergeable && property.IsPrimitive && !property.IsList,
            };
        }

        // Both values render the whole list property, not just the entries that changed.
        if (diff is IMergeableListDifference rd)
        {
            var propertyPath = AddStep(pathSoFar, newTypedObj.ThrowIfNull(), rd.PropertyName);
            return new ObjectStatusItem
            {
                PropertyName = propertyPathRenderer.Render(propertyPath),
                BaseValue = PropertyValueRenderer.GetPropertyValue(baseObj, rd.PropertyName, this.baseTypedDict),
                NewValue = PropertyValueRenderer.GetPropertyValue(newObj, rd.PropertyName, this.newTypedDict, baseObj),
            };
        }

        // Any other kind of low-level difference yields no item.
        return Option.None;
    }

    /// <summary>
    /// Returns the new version's object if present, otherwise the base version's, and null if
    /// neither holds the GUID.
    /// </summary>
    IStorageObject SearchTypedObject(Guid guid)
    {
        if (!this.newTypedDict.TryGetValue(guid, out var documentObject))
        {
            this.baseTypedDict.TryGetValue(guid, out documentObject);
        }
        return documentObject;
    }

    /// <summary>
    /// Builds a fresh list rather than extending pathSoFar, so sibling branches of the recursion
    /// never share steps; listIndex defaults to None for steps that are not into a list.
    /// </summary>
    static IReadOnlyList<IPropertyPathStep> AddStep(
        IEnumerable<IPropertyPathStep> pathSoFar,
        IStorageObject obj,
        string storagePropertyName,
        Option<int> listIndex = default
    )
    {
        return pathSoFar
            .Append(new PropertyPathStep(obj, storagePropertyName, listIndex))
            .ToList();
    }
}
