/*
 * Turns merge conflicts into per-object status items, each passed the 1-based number of its
 * conflict through SetAdditionalInfo. The constructor indexes the base, head and mine object trees
 * by ID once. GenerateDocumentStatusItems then walks each conflict's difference groups, head group
 * first, and dispatches each difference to builder methods that look objects up in those
 * dictionaries. Builders set the status only on the side the difference came from and leave the
 * other side Unchanged. Enrich copies each new value into the matching head or mine slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using MoreLinq.Extensions;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;

namespace Zenranix.Modeler.VersionControl.Status.Conflicts;

internal sealed class NewStyleConflictDocumentStatusItemsGenerator
{
    /// <summary>
    /// Every lookup below uses the indexer, so an ID missing from the tree it is read from throws
    /// KeyNotFoundException instead of yielding an empty item.
    /// </summary>
    private readonly Dictionary<Guid, MprObject> baseContentsDictionary;
    private readonly Dictionary<Guid, MprObject> headContentsDictionary;
    private readonly Dictionary<Guid, MprObject> mineContentsDictionary;

    public NewStyleConflictDocumentStatusItemsGenerator(MprObject baseContents, MprObject headContents, MprObject mineContents)
    {
        baseContentsDictionary = baseContents.CreateDictionary();
        headContentsDictionary = headContents.CreateDictionary();
        mineContentsDictionary = mineContents.CreateDictionary();
    }

    public IReadOnlyList<NewStyleConflictItem> GenerateDocumentStatusItems(IReadOnlyList<Conflict> conflicts)
    {
        var result = new List<NewStyleConflictItem>();
        // Incremented before use, so the first conflict is numbered 1, the second 2, and so on;
        // every item from one conflict shares its number.
        var conflictIndex = 0;
        foreach (var conflict in conflicts)
        {
            conflictIndex += 1;
            // Ordering by a bool descending puts groups whose source is Head first, followed by
            // the rest. The sort is stable, so the remaining groups keep their order.
            foreach (var conflictDifferenceGroup in conflict.DifferenceGroups.OrderByDescending(x => x.Source == DifferenceSource.Head))
            {
                // Partition puts the matches of the predicate in the first element and the rest in
                // the second. So nonPropertyChanges receives property changes and object creates,
                // and propertyChanges receives deletes, moves and list changes.
                var (nonPropertyChanges, propertyChanges) = conflictDifferenceGroup.Differences.Partition(diff => diff is PropertyChangeDifference or ObjectCreateDifference);
                // Grouping by object ID yields one Changed or Added item per object, carrying all
                // of that object's property changes instead of one item per property.
                foreach (var groupByID in nonPropertyChanges.GroupBy(diff => diff.ID))
                {
                    // A create in the group makes the item Added. Its object then comes from the
                    // head or mine tree, and its base values stay null, because base has no such
                    // object.
                    var isObjectCreated = groupByID.OfType<ObjectCreateDifference>().Any();
                    var propertyStatusItems = groupByID.OfType<PropertyChangeDifference>().Select(diff => CreateObjectStatusItemForPropertyChange(conflictDifferenceGroup.Source, diff, isObjectCreated));
                    var documentStatusItem = CreateDocumentStatusItem(conflictDifferenceGroup.Source, GetMprObject(conflictDifferenceGroup.Source, groupByID.Key, isObjectCreated),
                        isObjectCreated ? DocumentStatusKind.Added : DocumentStatusKind.Changed, propertyStatusItems, conflict);
                    result.Add(documentStatusItem.SetAdditionalInfo(conflictIndex));
                }
                
                // Difference types not listed in this switch add no item.
                foreach (var difference in propertyChanges)
                {
                    switch (difference)
                    {
                        case ObjectDeleteDifference deleteDifference:
                            result.Add(CreateDocumentStatusItemForDelete(conflictDifferenceGroup.Source, deleteDifference.ID, conflict).SetAdditionalInfo(conflictIndex));
                            break;
                        case ObjectMoveDifference moveDifference:
                            {
                                // Moved objects are shown through their base-tree version, with no
                                // property items.
                                var baseObject = baseContentsDictionary[moveDifference.ID];
                                result.Add(CreateDocumentStatusItem(conflictDifferenceGroup.Source, baseObject, DocumentStatusKind.Moved, [], conflict).SetAdditionalInfo(conflictIndex));
                                break;
                            }
                        case MergeableListAddDifference mergeableListAddDifference:
                            {
                                // Adds and removes build the same item: the whole list property of
                                // the container, compared between base and the changing side, not
                                // just the one element.
                                result.Add(CreateDocumentStatusItemForMergeableListChange(mergeableListAddDifference.ID, mergeableListAddDifference.PropertyName, conflictDifferenceGroup.Source, conflict).SetAdditionalInfo(conflictIndex));
                                break;
                            }
                        case MergeableListRemoveDifference mergeableListRemoveDifference:
                            {
                                result.Add(CreateDocumentStatusItemForMergeableListChange(mergeableListRemoveDifference.ID, mergeableListRemoveDifference.PropertyName, conflictDifferenceGroup.Source, conflict).SetAdditionalInfo(conflictIndex));
                                break;
                            }
                        case MergeableOrderedListDifference mergeableListDifference:
                            {
                                // The new value comes from the difference's final list, and the
                                // base value is read from the base-tree object.
                                var propertyChange = CreateObjectStatusItemForMergeableOrderedList(conflictDifferenceGroup.Source, mergeableListDifference);
                                result.Add(CreateDocumentStatusItem(conflictDifferenceGroup.Source, baseContentsDictionary[mergeableListDifference.ID],
                                        DocumentStatusKind.Changed, ObjectUtil.Singleton(propertyChange), conflict)
                                    .SetAdditionalInfo(conflictIndex));
                                break;
                            }
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Existing objects always come from base. Created objects come from the tree of their source:
    /// a Head create reads the head tree, and any other source reads the mine tree.
    /// </summary>
    private MprObject GetMprObject(DifferenceSource source, Guid objectID, bool isObjectCreated)
    {
        if (!isObjectCreated)
        {
            return baseContentsDictionary[objectID];
        }

        if (source == DifferenceSource.Head)
        {
            return headContentsDictionary[objectID];
        }

        return mineContentsDictionary[objectID];
    }

    private NewStyleConflictItem CreateDocumentStatusItemForMergeableListChange(Guid containerID, string propertyName, DifferenceSource differenceSource, Conflict conflict)
    {
        // Any source other than Head is read from the mine tree.
        var headObject = differenceSource == DifferenceSource.Head ? headContentsDictionary[containerID] : mineContentsDictionary[containerID];
        var container = CreateObjectStatusItemForMergeableListChange(differenceSource, baseContentsDictionary[containerID], headObject, propertyName);
        return CreateDocumentStatusItem(differenceSource, baseContentsDictionary[containerID], DocumentStatusKind.Changed, [container], conflict);
    }

    /// <summary>
    /// A removal item uses the type name as PropertyName and the object ID string as BaseValue.
    /// NewValue is left unset, so Enrich copies that default into the head or mine slot.
    /// </summary>
    private NewStyleConflictItem CreateDocumentStatusItemForDelete(DifferenceSource source, Guid deletedID, Conflict conflict)
    {
        var deletedObject = baseContentsDictionary[deletedID];
        var deleteItem = new ObjectStatusItem
                         {
                             PropertyName = deletedObject.GetTypeName(false), BaseValue = deletedObject.ID.ToString()
                         };
        Enrich(source, deleteItem);
        return CreateDocumentStatusItem(source, deletedObject, DocumentStatusKind.Removed, [deleteItem], conflict);
    }

    /// <summary>
    /// The status lands only on the difference's side. For example, source Head with Added gives
    /// head Added and mine Unchanged, and source Mine gives the reverse. A source that is neither
    /// leaves both Unchanged.
    /// </summary>
    private static NewStyleConflictItem CreateDocumentStatusItem(DifferenceSource source, MprObject obj, DocumentStatusKind status, IEnumerable<ObjectStatusItem> objectStatusItems, Conflict conflict)
    {
        return new NewStyleConflictItem(obj, source == DifferenceSource.Head ? status : DocumentStatusKind.Unchanged,
            source == DifferenceSource.Mine ? status : DocumentStatusKind.Unchanged, objectStatusItems, Option.Some(conflict));
    }

    private ObjectStatusItem CreateObjectStatusItemForPropertyChange(DifferenceSource source, PropertyChangeDifference difference, bool isObjectCreated)
    {
        var newObjectValue = PropertyChangeValueRetriever.GetValue(difference.NewValue);
        // A created object has no base-tree entry, so its base value is null rather than a lookup
        // that would throw.
        var baseObjectValue = isObjectCreated ? null : PropertyChangeValueRetriever.GetLowLevel(baseContentsDictionary[difference.ID], difference.PropertyName);
        var propertyChange = new ObjectStatusItem { PropertyName = difference.PropertyName, NewValue = newObjectValue, BaseValue = baseObjectValue, IsPurelyVisual = difference.PropertyKind == PropertyKind.Visual };
        Enrich(source, propertyChange);
        return propertyChange;
    }

    /// <summary>
    /// Both values are low-level reads of the same property, one from the base container and one
    /// from the changing side's container.
    /// </summary>
    private static ObjectStatusItem CreateObjectStatusItemForMergeableListChange(DifferenceSource source, MprObject baseContainer, MprObject newContainer, string propertyName)
    {
        var newObjectValue = PropertyChangeValueRetriever.GetLowLevel(newContainer, propertyName);
        var baseObjectValue = PropertyChangeValueRetriever.GetLowLevel(baseContainer, propertyName);
        var propertyChange = new ObjectStatusItem { PropertyName = propertyName, NewValue = newObjectValue, BaseValue = baseObjectValue };
        Enrich(source, propertyChange);
        return propertyChange;
    }

    private ObjectStatusItem CreateObjectStatusItemForMergeableOrderedList(DifferenceSource source, MergeableOrderedListDifference difference)
    {
        var newObjectValue = PropertyChangeValueRetriever.GetValue(difference.FinalList);
        var baseObjectValue = PropertyChangeValueRetriever.GetLowLevel(baseContentsDictionary[difference.ID], difference.PropertyName);
        var propertyChange = new ObjectStatusItem { PropertyName = difference.PropertyName, NewValue = newObjectValue, BaseValue = baseObjectValue };
        Enrich(source, propertyChange);
        return propertyChange;
    }

    /// <summary>
    /// Any source other than Head writes the mine slot, so only NewValue and one of HeadValue or
    /// MineValue are set per item.
    /// </summary>
    private static void Enrich(DifferenceSource source, ObjectStatusItem item)
    {
        if (source == DifferenceSource.Head)
        {
            item.HeadValue = item.NewValue;
        }
        else
        {
            item.MineValue = item.NewValue;
        }
    }
}
