/*
 * Expands one property change of a base object into flat status lines, one for each step in a tree
 * of nested changes. The root step carries the property's old value, formatted by
 * LowLevelShowProperty, and the new value, formatted by GetSequences. Object changes then recurse
 * into the initial values of created objects and into deleted objects and their nested deletions.
 * Each child step links to its parent through Previous. A display path is built by walking
 * Previous back to the root and joining names with " > ".
 */
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.VersionControl.Diffing.Properties;
using Zenranix.Modeler.VersionControl.Status;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;
using ObjectType = Zenranix.Modeler.Storage.Mpr.MprObject;
using Zenranix.Modeler.Storage.Mpr;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    public class SequencedObjectsCreator
    {
        private const string SEPARATOR = ">";

        private readonly Dictionary<Guid, ObjectType> baseDictionary;

        public SequencedObjectsCreator(Dictionary<Guid, ObjectType> baseDictionary)
        {
            this.baseDictionary = baseDictionary;
        }

        public IEnumerable<ObjectStatusItem> GenerateObjectStatusItems(
            ObjectType baseObject,
            PropertyChange propertyChange)
        {
            // The root step's base value comes from the object as it is, so old and new values
            // share the same text formats.
            var baseStep = new SequenceStep(propertyChange)
            {
                BaseValue = LowLevelShowProperty(baseObject, propertyChange.PropertyName)
            };

            // GetSequences returns the root first, then its descendants in depth-first order. Each
            // step becomes one status item.
            return GetSequences(baseStep)
                .Select(
                    (step) => new ObjectStatusItem
                    {
                        PropertyName = GetPropertyPath(step),
                        NewValue = step.NewValue,
                        BaseValue = step.BaseValue
                    });
        }

        public IEnumerable<ObjectStatusItem> GenerateObjectStatusItems(
            ObjectType baseObject,
            PropertyChange propertyChange,
            DifferenceSource source)
        {
            // ToList materialises the items once. The lazy Select would otherwise create fresh
            // items on each enumeration, and the values set below would be lost.
            var statuses = GenerateObjectStatusItems(baseObject, propertyChange).ToList();

            foreach (var status in statuses)
            {
                // Copies the new value into the column for the side the difference came from. Any
                // source other than Head or Mine throws.
                switch (source)
                {
                    case DifferenceSource.Head:
                        status.HeadValue = status.NewValue;
                        break;
                    case DifferenceSource.Mine:
                        status.MineValue = status.NewValue;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            return statuses;
        }

        /// <summary>
        /// Builds the path from the innermost step outward. For a root named Items with a child
        /// named Name, the first pass gives "Name" and the second gives "Items &gt; Name".
        /// </summary>
        private static string GetPropertyPath(SequenceStep step)
        {
            var path = string.Empty;

            do
            {
                path = AppendPath(path, step);
                step = step.Previous;
            } while (step != null);

            return path;
        }

        private static string AppendPath(string currentPath, SequenceStep step)
        {
            // The first name becomes the whole path; each outer name goes in front of it.
            var extendedPath = string.IsNullOrEmpty(currentPath) ? step.Name : $"{step.Name} {SEPARATOR} {currentPath}";

            switch (step)
            {
                // List item steps also put their index and container in front, so index 2 with
                // container C and path "Name" yields "2 (C) > Name".
                case ListObjectSequenceStep itemSequenceStep:
                    return $"{ itemSequenceStep.IndexInList} ({ itemSequenceStep.Container}) {SEPARATOR} {extendedPath}";
                default:
                    return extendedPath;
            }
        }

        private IEnumerable<SequenceStep> GetSequences(SequenceStep parent)
        {
            // The parent is always first in the result. Change kinds not matched below keep their
            // NewValue and add no children.
            var sequenceSteps = new List<SequenceStep> { parent };
            switch (parent.Change)
            {
                case PrimitiveValuePropertyChange primitivePropValue:
                    parent.NewValue = primitivePropValue.NewValue.ToString();
                    break;
                case PrimitiveListPropertyChange primitiveList:
                    parent.NewValue = "[ " + EnumerableUtil.NewlineSeparated(primitiveList.NewValues) + " ]";
                    break;
                case ObjectValuePropertyChange objectValue:
                    parent.NewValue = objectValue.NewID.ToString();
                    if (objectValue.CreateItem.HasValue)
                    {
                        sequenceSteps.AddRange(GenerateForCreateItem(parent, objectValue.CreateItem.Value));
                    }
                    if (objectValue.DeleteItem.HasValue)
                    {
                        sequenceSteps.AddRange(GenerateForDeleteItem(parent, objectValue.DeleteItem.Value));
                    }
                    break;
                case ObjectListPropertyChange objectList:
                    parent.NewValue = "[ " + EnumerableUtil.NewlineSeparated(objectList.NewIDs) + " ]";
                    sequenceSteps.AddRange(GenerateForObjectList(parent, objectList));
                    break;
            }

            return sequenceSteps;
        }

        private IEnumerable<SequenceStep> GenerateForCreateItem(
            SequenceStep currentParent,
            ObjectCreateItem objectCreateItem)
        {
            // The created object's step comes first. Its initial values get the current parent,
            // not the created step, as their Previous, so their paths skip the type name.
            return objectCreateItem.InitialValues
                .SelectMany(
                    (initialValue) => GetSequences(new SequenceStep(initialValue, currentParent)))
                .Prepend(new CreatedObjectSequenceStep(objectCreateItem.ID, currentParent, objectCreateItem.Type));
        }

        private IEnumerable<SequenceStep> GenerateForDeleteItem(
            SequenceStep currentParent,
            ObjectDeleteItem objectDeleteItem)
        {
            // The deleted object's type name comes from the base copy. The indexer throws if the
            // ID is not in the base.
            var oldObject = baseDictionary[objectDeleteItem.ID];

            var itemStep = new DeletedObjectSequenceStep(
                oldObject.ID,
                currentParent,
                name: oldObject.GetTypeName());

            // Nested deletions hang under this object's step, so a child removed with its owner
            // gets a path such as "Prop > OwnerType > ChildType".
            return
                objectDeleteItem
                .DeletedItems
                .SelectMany(
                    (deletedItem) => GenerateForDeleteItem(itemStep, deletedItem))
                .Prepend(itemStep);
        }

        private IEnumerable<SequenceStep> GenerateForObjectList(
            SequenceStep currentParent,
            ObjectListPropertyChange objectList)
        {
            var items = new List<SequenceStep>();
            foreach (var objectCreateItem in objectList.CreateItems)
            {
                foreach (var initialValue in objectCreateItem.InitialValues)
                {
                    // Each initial value of a created list item becomes a list step whose index is
                    // the create item's position in CreateItems. No separate created-object step
                    // is added for list items; deletions follow after all creations.
                    var seqStep = new ListObjectSequenceStep(initialValue, objectList.CreateItems.IndexOf(objectCreateItem), currentParent, objectCreateItem.Type);

                    items.AddRange(GetSequences(seqStep));
                }
            }

            foreach (var objectDeleteItem in objectList.DeleteItems)
            {
                items.AddRange(GenerateForDeleteItem(currentParent, objectDeleteItem));
            }

            return items;
        }

        /// <summary>
        /// Formats the base value the same way GetSequences formats new values, so the old and new
        /// columns line up.
        /// </summary>
        private static string LowLevelShowProperty(ObjectType obj, string propertyName)
        {
            var property = obj.GetProperty(propertyName);
            var value = property.Value;

            if (property.IsPrimitive)
            {
                if (!property.IsList)
                {
                    return value.ToString();
                }

                // Primitive lists must be stored as List<object>, or the cast throws
                // InvalidCastException.
                var items = (List<object>)value;
                var itemStrings = items.Select((v) => v.ToString());

                return "[ " + EnumerableUtil.NewlineSeparated(itemStrings) + " ]";
            }

            if (!property.IsList)
            {
                var objValue = (ObjectType)value;
                return objValue?.ID.ToString() ?? "null";
            }

            {
                // Object lists must be stored as List<ObjectType>; each entry is shown by its ID.
                var items = (List<ObjectType>)value;
                return "[ "
                       + EnumerableUtil.NewlineSeparated(
                           items.Select((o) => o.ID))
                       + " ]";
            }
        }
    }
}
