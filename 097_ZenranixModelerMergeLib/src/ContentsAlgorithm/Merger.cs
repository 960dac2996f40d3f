/*
 * Merges two diff sets, head and mine, taken against a common base, into one list of diff items,
 * and throws ConflictException if they clash. The constructor groups each side's items by object
 * ID. Merge then sends every ID touched on both sides through HandleCommonID, which deals with
 * creates, then deletes, then change items. Change items are split into nonmergeable ones and
 * mergeable ones, and the mergeable ones are handled only if the nonmergeable ones agree. IDs
 * touched on one side only are copied through unchanged, and FindMoreConflicts then checks both
 * full sides for clashing moves and for references to deleted objects. The conflicts field is
 * reset by each Merge call and filled by all of these steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.MergeLib.ContentsAlgorithm.Diff;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using Wintellect.PowerCollections;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithm
{
    public class Merger
    {
        /// <summary>
        /// Marks a deletion in the moves maps, so that a delete on one side and a placement under a
        /// parent on the other side compare unequal; a fresh random value per process keeps it
        /// apart from real object IDs.
        /// </summary>
        static readonly Guid TRASH = Guid.NewGuid();

        /// <summary>
        /// One ID can map to several diff items, for example several property changes on the same
        /// object.
        /// </summary>
        private readonly MultiDictionary<Guid, DiffItem> headDict;
        private readonly MultiDictionary<Guid, DiffItem> mineDict;

        /// <summary>
        /// Stays null until Merge runs; every helper that adds conflicts relies on Merge having set
        /// it first.
        /// </summary>
        private List<ContentsConflictItem> conflicts;

        public Merger(IEnumerable<DiffItem> headDiffs, IEnumerable<DiffItem> mineDiffs)
        {
            this.headDict = headDiffs.ToMultiDictionary(i => i.ID);
            this.mineDict = mineDiffs.ToMultiDictionary(i => i.ID);
        }

        /// <exception cref="ConflictException">Thrown when merge fails due to conflicts</exception>
        /// <exception cref="InvalidOperationException">Unexpected inputs</exception>
        public List<DiffItem> Merge()
        {
            var result = new List<DiffItem>();
            this.conflicts = new List<ContentsConflictItem>();

            // Treat unique IDs
            var commonIDs = this.headDict.Keys.Intersect(this.mineDict.Keys);
            foreach (var id in commonIDs)
            {
                HandleCommonID(result, id);
            }
            // An ID touched on only one side cannot clash property by property, so its items are
            // kept as they are; they still go through FindMoreConflicts.
            result.AddRange(this.headDict.Keys.Except(commonIDs).SelectMany(id => this.headDict[id]));
            result.AddRange(this.mineDict.Keys.Except(commonIDs).SelectMany(id => this.mineDict[id]));

            // Handle combination of diffs
            FindMoreConflicts();

            // Conflicts from every ID and from the combined checks are gathered before this point,
            // so the exception reports all of them together rather than only the first.
            if (this.conflicts.Count > 0)
            {
                throw new ConflictException(this.conflicts);
            }
            else
            {
                return result;
            }
        }

        /// <exception cref="ConflictException">Thrown when merge fails due to conflicts</exception>
        /// <exception cref="InvalidOperationException">Unexpected inputs</exception>
        private void HandleCommonID(List<DiffItem> result, Guid id)
        {
            // Both lists are non-empty, because the ID was found in both dictionaries.
            var headItems = this.headDict[id].ToList();
            var mineItems = this.mineDict[id].ToList();

            // Creates are settled first; if either side created the object, nothing below runs for
            // this ID.
            if (HandleCommonCreate(result, id, headItems, mineItems))
            {
                return;
            }

            // A delete counts only when it is the sole item for the ID on that side.
            var headIsDelete = headItems.Count == 1 && headItems[0] is DeleteItem;
            var mineIsDelete = mineItems.Count == 1 && mineItems[0] is DeleteItem;

            if (headIsDelete && mineIsDelete)
            {
                // Both sides deleted the object, so keeping head's delete is enough.
                result.AddRange(headItems);
            }
            else if (headIsDelete)
            {
                // Merging with conflict here
                this.conflicts.Add(new ContentsConflictItem(id, ModificationType.Delete, ModificationType.ChangeOrCreate));
            }
            else if (mineIsDelete)
            {
                // Merging with conflict here
                this.conflicts.Add(new ContentsConflictItem(id, ModificationType.ChangeOrCreate, ModificationType.Delete));
            }
            else
            {
                // Any other mix is treated as plain changes; Cast throws InvalidCastException if
                // an item is not a ChangeItem.
                var headChanges = headItems.Cast<ChangeItem>().ToSet();
                var mineChanges = mineItems.Cast<ChangeItem>().ToSet();
                MergeChangeItems(result, id, headChanges, mineChanges);
            }
        }

        /// <exception cref="ConflictException">Thrown when merge fails due to conflicts</exception>
        /// <exception cref="InvalidOperationException">Unexpected inputs</exception>
        private bool HandleCommonCreate(List<DiffItem> result, Guid id, List<DiffItem> headItems, List<DiffItem> mineItems)
        {
            // Only the first item on each side is checked, so a create is expected to be the only
            // item for its ID.
            var headCreate = headItems[0] as CreateItem;
            var mineCreate = mineItems[0] as CreateItem;

            if (headCreate == null && mineCreate == null)
            {
                return false;
            }
            else if (headCreate == null || mineCreate == null)
            {
                // A create on one side and a change on the other cannot both be valid for the same
                // ID, so this is an input error, not a conflict.
                var type = (headCreate ?? mineCreate).Type;
                var msg = "Object of type " + type + " with ID " + id + " was created on one side and modified on the other.";
                throw new InvalidOperationException(msg);
            }

            if (headCreate.Type != mineCreate.Type)
            {
                throw new InvalidOperationException("Objects with ID " + id + " but different types (" + headCreate.Type + ", " + mineCreate.Type + ") were created.");
            }

            // Both sides created the same object; if they set the same properties, in any order,
            // head's create stands for both.
            if (headCreate.ChangeItems.UnorderedEquals(mineCreate.ChangeItems))
            {
                result.Add(headCreate);
            }
            else
            {
                // Merging with conflict here
                this.conflicts.Add(new ContentsConflictItem(id, ModificationType.ChangeOrCreate, ModificationType.ChangeOrCreate));
            }
            return true;
        }

        /// <exception cref="ConflictException">Thrown when merge fails due to conflicts</exception>
        /// <exception cref="InvalidOperationException">Unexpected inputs</exception>
        private void MergeChangeItems(List<DiffItem> result, Guid id, HashSet<ChangeItem> headItems, HashSet<ChangeItem> mineItems)
        {
            // Mergeable properties are merged only when the nonmergeable ones produced no
            // conflict; otherwise the ID contributes nothing to the result.
            if (HandleNonmergeableItems(result, id, headItems, mineItems))
            {
                HandleMergeableItems(result, headItems, mineItems);
            }
        }

        /// <exception cref="ConflictException">Thrown when merge fails due to conflicts</exception>
        /// <exception cref="InvalidOperationException">Unexpected inputs</exception>
        private bool HandleNonmergeableItems(List<DiffItem> result, Guid id, HashSet<ChangeItem> headItems, IEnumerable<ChangeItem> mineItems)
        {
            var nonmergeableHeadItems = headItems.Where(i => !i.IsMergeable).ToSet();
            var nonmergeableMineItems = mineItems.Where(i => !i.IsMergeable).ToSet();

            // The IndependentProperties flag is read from the first head item and decides the mode
            // for the whole object; this assumes headItems is not empty.
            if (headItems.First().IndependentProperties)
            {
                return HandleIndependentProperties(result, id, nonmergeableHeadItems, nonmergeableMineItems);
            }

            // Subset test: for head {A,B} and mine {A}, headContainsMine is true and the union
            // {A,B} is kept; for head {A} and mine {B}, neither holds and a conflict is recorded.
            // If both sets are empty, both tests are true and nothing is added.
            bool headContainsMine = nonmergeableMineItems.All(nonmergeableHeadItems.Contains);
            bool mineContainsHead = nonmergeableHeadItems.All(nonmergeableMineItems.Contains);
            if (headContainsMine || mineContainsHead)
            {
                // One contains the other, so they were performing the same single change
                result.AddRange(nonmergeableHeadItems.Union(nonmergeableMineItems));
                return true;
            }
            else
            {
                // Merging with conflict here
                this.conflicts.Add(new ContentsConflictItem(id, ModificationType.ChangeOrCreate, ModificationType.ChangeOrCreate));
                return false;
            }
        }

        /// <exception cref="ConflictException">Thrown when merge fails due to conflicts</exception>
        /// <exception cref="InvalidOperationException">Unexpected inputs</exception>
        private bool HandleIndependentProperties(List<DiffItem> result, Guid id, IEnumerable<ChangeItem> nonmergeableHeadItems, IEnumerable<ChangeItem> nonmergeableMineItems)
        {
            // The set merges identical changes from both sides into one. For example, both sides
            // setting Name to "x" gives one item and no conflict, but head "x" against mine "y"
            // gives two items named Name, which is a conflict.
            var independentChanges = nonmergeableHeadItems.Concat(nonmergeableMineItems).ToSet();
            if (independentChanges.Select(ci => ci.PropertyName).Duplicates().Any())
            {
                // Merging with conflict here
                this.conflicts.Add(new ContentsConflictItem(id, ModificationType.ChangeOrCreate, ModificationType.ChangeOrCreate));
                return false;
            }
            result.AddRange(independentChanges);
            return true;
        }

        /// <exception cref="ConflictException">Thrown when merge fails due to conflicts</exception>
        /// <exception cref="InvalidOperationException">Unexpected inputs</exception>
        private static void HandleMergeableItems(List<DiffItem> result, IEnumerable<ChangeItem> headItems, IEnumerable<ChangeItem> mineItems)
        {
            // ToDictionary throws ArgumentException if one side holds two mergeable items with the
            // same property name.
            var headMergeableItemsByName = headItems.Where(i => i.IsMergeable).ToDictionary(i => i.PropertyName);
            var mineMergeableItemsByName = mineItems.Where(i => i.IsMergeable).ToDictionary(i => i.PropertyName);

            var commonMergablePropertyNames = headMergeableItemsByName.Keys.Intersect(mineMergeableItemsByName.Keys);
            foreach (var propertyName in commonMergablePropertyNames)
            {
                // A property changed on both sides is merged only when both changes are of the
                // same kind; for an object list on one side and a primitive on the other, nothing
                // is added for that property.
                var headObjectListChange = headMergeableItemsByName[propertyName] as ChangeObjectListItem;
                if (headObjectListChange != null)
                {
                    var mineObjectListChange = mineMergeableItemsByName[propertyName] as ChangeObjectListItem;
                    if (mineObjectListChange != null)
                    {
                        HandleMergeableObjectListProperty(result, headObjectListChange, mineObjectListChange);
                    }
                }

                // When both sides changed a mergeable primitive property, head's value wins.
                var headPrimitiveChange = headMergeableItemsByName[propertyName] as ChangePrimitiveValueItem;
                if (headPrimitiveChange != null && (mineMergeableItemsByName[propertyName] is ChangePrimitiveValueItem))
                {
                    result.Add(headPrimitiveChange);
                }
            }

            // Properties that exist only on head
            foreach (var propName in headMergeableItemsByName.Keys.Except(commonMergablePropertyNames))
            {
                result.Add(headMergeableItemsByName[propName]);
            }

            // Properties that exist only on mine
            foreach (var propName in mineMergeableItemsByName.Keys.Except(commonMergablePropertyNames))
            {
                result.Add(mineMergeableItemsByName[propName]);
            }
        }

        /// <exception cref="InvalidOperationException">Unexpected inputs</exception>
        private static void HandleMergeableObjectListProperty(List<DiffItem> result, ChangeObjectListItem headItem, ChangeObjectListItem mineItem)
        {
            // If the two changes are equal, head's change is kept unchanged.
            if (headItem.Equals(mineItem))
            {
                result.Add(headItem);
                return;
            }

            // Merge add/remove lists
            var finalItemIDs =
                headItem.FinalItemIDs.Except(mineItem.RemovedItemIDs)
                .Union(mineItem.AddedItemIDs)
                .ToList();
            // Head's final list already holds head's own additions. For head final [a,b,c] and
            // mine removing b and adding d, the result is [a,c,d], with Union dropping duplicates.
            // The new item stores only the final list, with empty added and removed lists.
            result.Add(new ChangeObjectListItem(headItem.ID, headItem.PropertyName, true,
                new List<Guid>(), new List<Guid>(),
                finalItemIDs, headItem.IndependentProperties));
        }

        /// <summary>
        /// These checks span objects: two sides can each be valid per ID and still clash, by
        /// placing one object under different parents or by one side referencing what the other
        /// deleted.
        /// </summary>
        private void FindMoreConflicts()
        {
            Dictionary<Guid, Guid> headMoves, mineMoves;
            List<Guid> headDeletes, mineDeletes, headPointers, minePointers;
            CollectInfo(this.headDict.Values, out headMoves, out headDeletes, out headPointers);
            CollectInfo(this.mineDict.Values, out mineMoves, out mineDeletes, out minePointers);

            // Conflicting moves
            foreach (var id in headMoves.Keys.Intersect(mineMoves.Keys))
            {
                // A differing destination is reported as Delete when it is TRASH and as Create
                // otherwise.
                if (headMoves[id] != mineMoves[id])
                {
                    var headType = (headMoves[id] == TRASH) ? ModificationType.Delete : ModificationType.Create;
                    var mineType = mineMoves[id] == TRASH ? ModificationType.Delete : ModificationType.Create;
                    this.conflicts.Add(new ContentsConflictItem(id, headType, mineType));
                }
            }

            // Reference & delete
            foreach (var id in headPointers.Intersect(mineDeletes))
            {
                // Head points at an object that mine deleted.
                this.conflicts.Add(new ContentsConflictItem(id, ModificationType.Reference, ModificationType.Delete));
            }

            // Delete & reference
            foreach (var id in minePointers.Intersect(headDeletes))
            {
                this.conflicts.Add(new ContentsConflictItem(id, ModificationType.Delete, ModificationType.Reference));
            }
        }

        /// <summary>
        /// Fills moves with each object ID mapped to its new owner's ID, or to TRASH if deleted;
        /// Dictionary.Add throws ArgumentException if one side gives the same object two
        /// destinations.
        /// </summary>
        private static void CollectInfo(
            IEnumerable<DiffItem> diffItems,
            out Dictionary<Guid, Guid> moves, // From parent to item
            out List<Guid> deletes,
            out List<Guid> pointers)
        {
            moves = new Dictionary<Guid, Guid>();
            deletes = new List<Guid>();
            pointers = new List<Guid>();
            foreach (var diff in diffItems)
            {
                if (diff is DeleteItem)
                {
                    moves.Add(diff.ID, TRASH);
                    deletes.Add(diff.ID);
                }
                else if (diff is CreateItem)
                {
                    // The change items nested in a create are scanned as well, since a new object
                    // can adopt children or hold pointers.
                    foreach (var item in (diff as CreateItem).ChangeItems)
                    {
                        CollectChangeItemInfo(item, moves, pointers);
                    }
                }
                else
                {
                    CollectChangeItemInfo(diff, moves, pointers);
                }
            }
        }

        private static void CollectChangeItemInfo(DiffItem diffItem, Dictionary<Guid, Guid> moves, List<Guid> pointers)
        {
            // Only object-valued changes that place something under an owner or set a pointer are
            // recorded; other change kinds leave both collections untouched.
            if (diffItem is ChangeObjectValueItem)
            {
                var objectItem = (ChangeObjectValueItem)diffItem;
                // An empty new value means the reference was cleared, so there is no new owner to
                // record.
                if (objectItem.NewValueID != Guid.Empty)
                {
                    moves.Add(objectItem.NewValueID, objectItem.ID);
                    return;
                }
            }
            else if (diffItem is ChangeObjectListItem)
            {
                var listItem = (ChangeObjectListItem)diffItem;
                foreach (var item in listItem.AddedItemIDs)
                {
                    moves.Add(item, listItem.ID);
                }
            }
            else if (diffItem is ChangePrimitiveValueItem)
            {
                var primitiveItem = (ChangePrimitiveValueItem)diffItem;
                // Pointer properties store an ID as a primitive; the unboxing cast throws
                // InvalidCastException if NewValue is not a Guid.
                if (MprProperty.IsPointerProperty(primitiveItem.PropertyName))
                {
                    pointers.Add((Guid)primitiveItem.NewValue);
                    return;
                }
            }
            else if (diffItem is ChangePrimitiveListItem)
            {
                var primitiveItem = (ChangePrimitiveListItem)diffItem;
                if (MprProperty.IsPointerProperty(primitiveItem.PropertyName))
                {
                    pointers.AddRange(primitiveItem.NewValues.Cast<Guid>());
                    return;
                }
            }
        }
    }
}
