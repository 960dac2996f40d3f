/*
 * Compares a base tree of MprObjects with a new tree by object ID and turns the differences into a
 * list of DifferenceBuckets. ComputeDifferences starts from the pair of roots and works
 * breadth-first through a queue of base/new pairs that share an ID. CompareObjects splits each
 * object's properties into three groups: mergeable ordered lists, mergeable primitives and
 * everything else. Children found under both trees are enqueued instead of emitted. Unmatched
 * children become create, delete or move differences, and the two ID dictionaries decide which.
 * Created or deleted objects are expanded recursively over their whole subtree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using MoreLinq.Extensions;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;

/// <summary>
/// Holds per-run state: the queue is filled and drained while ComputeDifferences runs, so one
/// instance works through one base/new comparison.
/// </summary>
public class DifferenceComputer
{
    /// <summary>
    /// Root of the new tree; ComputeDifferences needs an object with the same ID in baseObjects.
    /// </summary>
    private readonly MprObject newContents;
    /// <summary>
    /// ID lookup over the base tree, used by AddCreateOrMove to tell a moved object from a newly
    /// created one.
    /// </summary>
    private readonly Dictionary<Guid, MprObject> baseObjects;
    /// <summary>
    /// ID lookup over the new tree, used by AddDeleteOrMove to tell a moved object from a deleted
    /// one.
    /// </summary>
    private readonly Dictionary<Guid, MprObject> newObjects;
    /// <summary>
    /// Base/new pairs with equal IDs still waiting for CompareObjects; processing them in FIFO
    /// order makes the walk breadth-first.
    /// </summary>
    private readonly Queue<(MprObject baseObject, MprObject newObject)> queue;

    public DifferenceComputer(Dictionary<Guid, MprObject> baseDictionary, MprObject newContents)
    {
        this.newContents = newContents;
        baseObjects = baseDictionary;
        newObjects = newContents.CreateDictionary();
        queue = new Queue<(MprObject, MprObject)>();
    }

    /// <summary>
    /// Builds the base ID map from a base root and then delegates to the dictionary constructor.
    /// </summary>
    public DifferenceComputer(MprObject baseContents, MprObject newContents)
        : this(baseContents.CreateDictionary(), newContents) { }

    public IReadOnlyList<DifferenceBucket> ComputeDifferences()
    {
        if (!baseObjects.TryGetValue(newContents.ID, out var baseRoot))
            throw new InvalidOperationException("baseObjects does not contain the same root");

        var differenceBuckets = new List<DifferenceBucket>();
        queue.Enqueue((baseRoot, newContents));

        // AddRange fully enumerates the lazy sequence from CompareObjects, and that enumeration is
        // what enqueues child pairs, so children are compared only after their parent's buckets
        // are collected.
        while (queue.Count > 0)
        {
            var (baseObj, newObj) = queue.Dequeue();
            differenceBuckets.AddRange(CompareObjects(baseObj, newObj));
        }

        return differenceBuckets;
    }

    private IEnumerable<DifferenceBucket> CompareObjects(MprObject baseObject, MprObject newObject)
    {
        // A type mismatch for the same ID stops the whole computation rather than being reported
        // as a difference.
        if (baseObject.Type != newObject.Type)
            throw new InvalidOperationException(
                $"Objects with ID {baseObject.ID} are not of the same type"
            );

        var baseNames = baseObject.Properties.ConvertAll(p => p.Name);
        var newNames = newObject.Properties.ConvertAll(p => p.Name);

        // Property names must match as sets, ignoring order, because the handlers below look up
        // each base property by name on the new object.
        if (!baseNames.UnorderedEquals(newNames))
        {
            throw new InvalidOperationException(
                $"Objects with ID {baseObject.ID} of type {baseObject.Type} do not have the same properties. baseNames = {baseNames.CommaSeparated()}; newNames = {newNames.CommaSeparated()}"
            );
        }

        // A non-primitive mergeable list goes to the ordered-list group, and so does any property
        // the registry lists for this type; both groups are taken from the base object's
        // properties.
        var (mergeableOrderedListProperties, regularProperties) = baseObject.Properties.Partition(
            mprProperty =>
                (mprProperty is { IsList: true, IsPrimitive: false, IsMergeable: true })
                || MergeableOrderedListsRegistry.IsMergeableOrdered(
                    baseObject.Type,
                    mprProperty.Name
                )
        );

        bool IsMergeablePrimitive(MprProperty mprProperty) =>
            mprProperty is { IsList: false, IsPrimitive: true, IsMergeable: true };
        var (mergeablePrimitiveProperties, remainingProperties) = regularProperties.Partition(
            IsMergeablePrimitive
        );

        // The three groups are concatenated lazily, and buckets that end up empty are dropped,
        // including the trailing empty bucket from HandleRegularProperties.
        return HandleRegularProperties(remainingProperties, newObject)
            .Concat(HandleMergeablePrimitiveProperties(mergeablePrimitiveProperties, newObject))
            .Concat(HandleMergeableListProperties(mergeableOrderedListProperties, newObject))
            .Where(bucket => bucket.Any());
    }

    /// <summary>
    /// When the new object has IndependentProperties set, each property's differences get their own
    /// bucket; otherwise every regular property shares one bucket.
    /// </summary>
    private IEnumerable<DifferenceBucket> HandleRegularProperties(
        IEnumerable<MprProperty> baseProperties,
        MprObject newObject
    )
    {
        var bucket = new DifferenceBucket();
        var hasIndependentProperties = newObject.IndependentProperties;

        foreach (var baseProperty in baseProperties)
        {
            if (baseProperty is { IsPrimitive: true, IsList: false })
                ComparePrimitiveValueProperty(bucket, baseProperty, newObject);
            else if (baseProperty is { IsPrimitive: true, IsList: true })
                ComparePrimitiveListProperty(bucket, baseProperty, newObject);
            else if (!baseProperty.IsPrimitive && !baseProperty.IsList)
                CompareObjectValueProperty(bucket, baseProperty, newObject);
            else
                CompareObjectListProperty(bucket, baseProperty, newObject);

            if (hasIndependentProperties)
            {
                yield return bucket;
                bucket = new DifferenceBucket();
            }
        }

        // In independent mode this final bucket is always empty and is filtered out by
        // CompareObjects.
        yield return bucket;
    }

    private IEnumerable<DifferenceBucket> HandleMergeableListProperties(
        IEnumerable<MprProperty> baseProperties,
        MprObject newObject
    )
    {
        return baseProperties.SelectMany(baseProperty =>
            CompareMergeableListProperty(baseProperty, newObject)
        );
    }

    private static IEnumerable<DifferenceBucket> HandleMergeablePrimitiveProperties(
        IEnumerable<MprProperty> baseProperties,
        MprObject newObject
    )
    {
        // Each changed mergeable primitive becomes its own single-difference bucket, always tagged
        // MergeablePrimitive whatever the object's independence flag.
        return baseProperties
            .Select(baseProperty => new { baseProperty, baseValue = baseProperty.Value })
            .Select(b => new { b, newValue = newObject.GetValue(b.baseProperty.Name) })
            .Where(b => !PrimitiveValue.ValuesEqual(b.b.baseValue, b.newValue))
            .Select(b => new DifferenceBucket
            {
                new PropertyChangeDifference(
                    newObject.ID,
                    b.b.baseProperty.Name,
                    new PrimitiveValue(b.newValue),
                    PropertyKind.MergeablePrimitive
                ),
            });
    }

    private static void ComparePrimitiveValueProperty(
        DifferenceBucket bucket,
        MprProperty baseProperty,
        MprObject newObject
    )
    {
        var baseValue = baseProperty.Value;
        var newValue = newObject.GetValue(baseProperty.Name);

        if (PrimitiveValue.ValuesEqual(baseValue, newValue))
            return;

        bucket.Add(
            new PropertyChangeDifference(
                newObject.ID,
                baseProperty.Name,
                new PrimitiveValue(newValue),
                GetPropertyKind(newObject)
            )
        );

        // For pointer properties the buckets also record which referenced IDs stop and start being
        // pointed to; Guid.Empty counts as no reference on either side.
        if (!baseProperty.IsPointer)
            return;

        if (baseValue is Guid guid && guid != Guid.Empty)
            bucket.RemovedPointers.Add(guid);

        if (newValue is not Guid newGuid || newGuid == Guid.Empty)
            return;

        bucket.AddedPointers.Add(newGuid);
        // A non-empty new pointer also adds an ObjectUseDifference for the referenced ID,
        // alongside the property change.
        bucket.Add(new ObjectUseDifference(newGuid));
    }

    private static void ComparePrimitiveListProperty(
        DifferenceBucket bucket,
        MprProperty baseProperty,
        MprObject newObject
    )
    {
        // The whole new list is stored in the difference, not an element-wise delta.
        var baseValue = (List<object>)baseProperty.Value;
        var newValue = newObject.GetValues(baseProperty.Name);

        if (!PrimitiveList.ValuesEqual(baseValue, newValue))
        {
            bucket.Add(
                new PropertyChangeDifference(
                    newObject.ID,
                    baseProperty.Name,
                    new PrimitiveList(newValue),
                    GetPropertyKind(newObject)
                )
            );
        }
    }

    private void CompareObjectValueProperty(
        DifferenceBucket bucket,
        MprProperty baseProperty,
        MprObject newObject
    )
    {
        var baseValue = (MprObject)baseProperty.Value;
        var newValue = newObject.GetObject(baseProperty.Name);

        if (baseValue == null && newValue == null)
            return;

        // Same ID on both sides means the child stays in place, so it is queued for deep
        // comparison and this property gets no change.
        if (baseValue != null && newValue != null && baseValue.ID == newValue.ID)
        {
            queue.Enqueue((baseValue, newValue));
            return;
        }

        // With different IDs, the new child is created or moved in, the old one is deleted or
        // moved out, and the property is set to the new ID, or to Guid.Empty when the new value is
        // null.
        if (newValue != null)
            AddCreateOrMove(bucket, newValue, newObject.ID, baseProperty.Name);
        if (baseValue != null)
            AddDeleteOrMove(bucket, baseValue);

        var newValueID = newValue != null ? newValue.ID : Guid.Empty;
        bucket.Add(
            new PropertyChangeDifference(
                newObject.ID,
                baseProperty.Name,
                new ObjectValue(newValueID),
                GetPropertyKind(newObject)
            )
        );
    }

    private void CompareObjectListProperty(
        DifferenceBucket bucket,
        MprProperty baseProperty,
        MprObject newObject
    )
    {
        var baseList = (List<MprObject>)baseProperty.Value;
        var newList = newObject.GetObjects(baseProperty.Name);

        // Children are paired by ID, so a child in both lists is compared deeply wherever it sits,
        // and only one-sided entries become creates, deletes or moves.
        foreach (var tuple in JoinTwoLists(baseList, newList))
        {
            var baseObj = tuple.baseObject;
            var newObj = tuple.newObject;

            if (baseObj != null && newObj != null)
            {
                queue.Enqueue((baseObj, newObj));
            }
            else
            {
                if (newObj != null)
                    AddCreateOrMove(bucket, newObj, newObject.ID, baseProperty.Name);
                if (baseObj != null)
                    AddDeleteOrMove(bucket, baseObj);
            }
        }

        var newObjectIDs = newList.ConvertAll(o => o.ID);

        // Any difference in ID order, including a pure reordering with the same members, rewrites
        // the property with the full new ID list.
        if (!baseList.Select(o => o.ID).SequenceEqual(newObjectIDs))
        {
            bucket.Add(
                new PropertyChangeDifference(
                    newObject.ID,
                    baseProperty.Name,
                    new ObjectList(newObjectIDs),
                    GetPropertyKind(newObject)
                )
            );
        }
    }

    /// <summary>
    /// Unlike CompareObjectListProperty, each add or remove here gets its own bucket, and
    /// reordering is reported separately, so list edits can be expressed one by one.
    /// </summary>
    private IEnumerable<DifferenceBucket> CompareMergeableListProperty(
        MprProperty baseProperty,
        MprObject newObject
    )
    {
        var baseList = (List<MprObject>)baseProperty.Value;
        var newList = newObject.GetObjects(baseProperty.Name);

        var baseIDs = baseList.ConvertAll(obj => obj.ID);
        var newIDs = newList.ConvertAll(obj => obj.ID);

        // Intersect keeps the order of its first sequence, so intersectingBaseIDs holds the shared
        // IDs in new order and intersectingNewIDs holds them in base order. Example: base [A,B,C],
        // new [C,A,D] gives [C,A] and [A,C], so a reorder to [C,A] is emitted.
        var intersectingBaseIDs = newIDs.Intersect(baseIDs).ToList();
        var intersectingNewIDs = baseIDs.Intersect(newIDs).ToList();

        if (!intersectingBaseIDs.SequenceEqual(intersectingNewIDs))
        {
            // Generate a single reorder difference bucket
            yield return new DifferenceBucket
            {
                new MergeableListReorderDifference(
                    newObject.ID,
                    baseProperty.Name,
                    new ObjectList(intersectingBaseIDs.ToList())
                ),
            };
        }

        // Pairs present on both sides are queued for deep comparison; every one-sided pair yields
        // one bucket.
        var joinResult = JoinTwoLists(baseList, newList);

        foreach (var (baseObj, newObj) in joinResult)
        {
            if (baseObj != null && newObj != null)
            {
                queue.Enqueue((baseObj, newObj));
            }
            else
            {
                var bucket = new DifferenceBucket();
                if (newObj != null)
                {
                    AddCreateOrMove(bucket, newObj, newObject.ID, baseProperty.Name);
                    // The new item is anchored between its nearest neighbours in the new list that
                    // also exist in base.
                    var newObjectIndex = newIDs.IndexOf(newObj.ID);
                    var objectsToLeftWithIndex = newIDs
                        .Select(
                            (objID, index) =>
                                new { ID = objID, Index = index }
                        )
                        .Where(objectWithIndex => baseIDs.Contains(objectWithIndex.ID))
                        .ToList();
                    // Continuing the example, D is at index 2 and the anchors are (C,0) and (A,1),
                    // so the left anchor is A and there is no right anchor.
                    var leftObject = objectsToLeftWithIndex.LastOrDefault(objectWithIndex =>
                        objectWithIndex.Index < newObjectIndex
                    );
                    var rightObject = objectsToLeftWithIndex.FirstOrDefault(objectWithIndex =>
                        objectWithIndex.Index > newObjectIndex
                    );
                    // The offset counts positions after the left anchor: for D it is 2 - (1 + 1) =
                    // 0. Without a left anchor it is null, and the absolute index in the new list
                    // is used instead.
                    var index = newObjectIndex - (leftObject?.Index + 1) ?? null;

                    bucket.Add(
                        new MergeableListAddDifference(
                            newObject.ID,
                            baseProperty.Name,
                            newObj.ID,
                            leftObject?.ID ?? Guid.Empty,
                            rightObject?.ID ?? Guid.Empty,
                            index ?? newObjectIndex
                        )
                    );
                }

                // A base-only item gets delete-or-move handling plus a removal from this list, in
                // the same bucket as any add for the same row.
                if (baseObj != null)
                {
                    AddDeleteOrMove(bucket, baseObj);
                    bucket.Add(
                        new MergeableListRemoveDifference(
                            newObject.ID,
                            baseProperty.Name,
                            baseObj.ID
                        )
                    );
                }

                yield return bucket;
            }
        }
    }

    private static IEnumerable<(MprObject baseObject, MprObject newObject)> JoinTwoLists(
        IEnumerable<MprObject> baseList,
        IEnumerable<MprObject> newList
    )
    {
        // A MoreLinq full outer join on ID; an entry found on only one side comes back paired with
        // null.
        return baseList.FullJoin(
            newList,
            mprObject => mprObject.ID,
            baseObj => (baseObject: baseObj, newObject: null),
            newObj => (baseObject: null, newObject: newObj),
            (baseObj, newObj) => (baseObject: baseObj, newObject: newObj)
        );
    }

    private void AddCreateOrMove(
        DifferenceBucket bucket,
        MprObject newValue,
        Guid containerID,
        string propertyName
    )
    {
        // An ID found anywhere in the base tree is a move: the object is still queued for deep
        // comparison, and the move records its new container and property.
        if (baseObjects.TryGetValue(newValue.ID, out var newObjBase))
        {
            bucket.Moves.Add(newValue.ID);
            queue.Enqueue((newObjBase, newValue));
            bucket.Add(new ObjectMoveDifference(newValue.ID, containerID, propertyName));
        }
        else
        {
            AddCreateItem(bucket, newValue);
        }
    }

    private void AddDeleteOrMove(DifferenceBucket bucket, MprObject baseValue)
    {
        // The source side of a move only records the ID in Moves; the enqueue and the move
        // difference come from AddCreateOrMove on the destination side.
        if (newObjects.ContainsKey(baseValue.ID))
        {
            bucket.Moves.Add(baseValue.ID);
        }
        else
        {
            AddDeleteItem(bucket, baseValue);
        }
    }

    /// <summary>
    /// Because the object has no base counterpart, every property is emitted as a change from
    /// nothing, and child objects are created or moved recursively.
    /// </summary>
    private void AddCreateItem(DifferenceBucket bucket, MprObject newObject)
    {
        foreach (var newObjProperty in newObject.Properties)
        {
            var kind = GetPropertyKind(newObject);
            if (newObjProperty is { IsPrimitive: true, IsList: false })
            {
                // Mergeable primitive values are tagged MergeablePrimitive, as in
                // HandleMergeablePrimitiveProperties; every other property uses the object's
                // independence kind.
                var actualKind = newObjProperty.IsMergeable
                    ? PropertyKind.MergeablePrimitive
                    : kind;
                bucket.Add(
                    new PropertyChangeDifference(
                        newObject.ID,
                        newObjProperty.Name,
                        new PrimitiveValue(newObjProperty.Value),
                        actualKind
                    )
                );
                if (!newObjProperty.IsPointer)
                    continue;

                // Only non-empty pointer values count as added references.
                if (newObjProperty.Value is not Guid guid || guid == Guid.Empty)
                    continue;

                bucket.AddedPointers.Add(guid);
                bucket.Add(new ObjectUseDifference(guid));
            }
            else if (newObjProperty is { IsPrimitive: true, IsList: true })
            {
                bucket.Add(
                    new PropertyChangeDifference(
                        newObject.ID,
                        newObjProperty.Name,
                        new PrimitiveList((List<object>)newObjProperty.Value),
                        kind
                    )
                );
            }
            else if (!newObjProperty.IsPrimitive && !newObjProperty.IsList)
            {
                // A null child still gets a property change, with Guid.Empty as its value.
                var objectValue = (MprObject)newObjProperty.Value;
                if (objectValue != null)
                {
                    AddCreateOrMove(bucket, objectValue, newObject.ID, newObjProperty.Name);
                }
                var objectValueID = objectValue != null ? objectValue.ID : Guid.Empty;
                bucket.Add(
                    new PropertyChangeDifference(
                        newObject.ID,
                        newObjProperty.Name,
                        new ObjectValue(objectValueID),
                        kind
                    )
                );
            }
            else
            {
                // Every list element is created or moved first; then the property is set to the
                // full ID list in order.
                var objectList = (List<MprObject>)newObjProperty.Value;
                foreach (var x in objectList)
                {
                    AddCreateOrMove(bucket, x, newObject.ID, newObjProperty.Name);
                }
                bucket.Add(
                    new PropertyChangeDifference(
                        newObject.ID,
                        newObjProperty.Name,
                        new ObjectList(objectList.ConvertAll(l => l.ID)),
                        kind
                    )
                );
            }
        }
        // The create difference is added after the object's property changes and after the
        // differences of its recursively created children.
        bucket.Add(new ObjectCreateDifference(newObject.ID, newObject.Type));
        bucket.Creates.Add(newObject.ID);
    }

    private void AddDeleteItem(DifferenceBucket bucket, MprObject baseObject)
    {
        // Only pointer and child-object properties matter on delete: primitive lists, and
        // non-pointer primitive values, add nothing.
        foreach (var baseProperty in baseObject.Properties)
        {
            if (baseProperty is { IsPrimitive: true, IsList: false })
            {
                if (!baseProperty.IsPointer)
                    continue;
                if (baseProperty.Value is not Guid guid || guid == Guid.Empty)
                    continue;
                // Each non-empty pointer of the deleted object is recorded as a removed reference.
                bucket.RemovedPointers.Add(guid);
            }
            else if (!baseProperty.IsPrimitive && !baseProperty.IsList)
            {
                var objectValue = (MprObject)baseProperty.Value;
                if (objectValue != null)
                {
                    AddDeleteOrMove(bucket, objectValue);
                }
            }
            else if (!baseProperty.IsPrimitive && baseProperty.IsList)
            {
                foreach (var x in ((List<MprObject>)baseProperty.Value))
                {
                    AddDeleteOrMove(bucket, x);
                }
            }
        }
        // The delete difference comes after the differences of the object's recursively deleted or
        // moved-out children.
        bucket.Add(new ObjectDeleteDifference(baseObject.ID));
        bucket.Deletes.Add(baseObject.ID);
    }

    /// <summary>
    /// Non-mergeable property changes take their kind from the owning object's
    /// IndependentProperties flag.
    /// </summary>
    private static PropertyKind GetPropertyKind(MprObject obj)
    {
        return obj.IndependentProperties ? PropertyKind.Independent : PropertyKind.Dependent;
    }
}
