/*
 * Records, for every object reachable in the base and new content trees, where it sits (container
 * ID, property name, list index), whether its type is a selectable element, and whether it was
 * created, deleted or is still there. The new tree is walked first, so an object present in both
 * trees keeps its new-tree position. The base walk then adds only objects that are missing from
 * the new tree. The base root is never visited as a child, so it gets an entry only through the
 * new root's ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    [Service]
    internal class ObjectInformationCollector : IObjectInformationCollector
    {
        public Dictionary<Guid, ObjectInfo> GetObjectInformation(
            MprObject baseContents,
            Dictionary<Guid, MprObject> baseDictionary,
            MprObject newContents,
            Dictionary<Guid, MprObject> newDictionary)
        {
            var objectInfos = new Dictionary<Guid, ObjectInfo>();

            // The new root is its own container, with an empty property name and no index, and is
            // always marked selectable and still there.
            objectInfos.Add(
                newContents.ID,
                new ObjectInfo(
                    newContents.ID,
                    "",
                    Option.None,
                    true,
                    ObjectInfoState.StillThere));

            Visit(
                newContents,
                (obj, container, containerPropertyName, containerPropertyIndex) =>
                {
                    // Assigned through the indexer, so a repeated ID overwrites the earlier entry
                    // instead of throwing. Created versus StillThere depends only on whether the
                    // ID exists in the base dictionary.
                    objectInfos[obj.ID] =
                        new ObjectInfo(
                            container.ID,
                            containerPropertyName,
                            containerPropertyIndex,
                            IsSelectableElement(obj),
                            baseDictionary.ContainsKey(obj.ID) ? ObjectInfoState.StillThere : ObjectInfoState.Created);
                });

            Visit(
                baseContents,
                (obj, container, containerPropertyName, containerPropertyIndex) =>
                {
                    // Objects found in both trees keep the entry written during the new-tree walk,
                    // so a moved object records its new container.
                    if (!objectInfos.ContainsKey(obj.ID))
                    {
                        objectInfos[obj.ID] =
                            new ObjectInfo(
                                container.ID,
                                containerPropertyName,
                                containerPropertyIndex,
                                IsSelectableElement(obj),
                                ObjectInfoState.Deleted);
                    }
                });

            return objectInfos;
        }

        /// <summary>
        /// Depth-first pre-order walk over non-primitive properties. The action sees each child
        /// before that child's descendants, while the starting object itself is never passed to it.
        /// Example: a root whose list property L holds c0 and c1 calls (c0, root, "L", 0), then
        /// everything under c0, then (c1, root, "L", 1).
        /// </summary>
        private static void Visit(
            MprObject obj,
            Action<MprObject, MprObject, string, Option<int>> action)
        {
            var unvisitedProperties =
                obj
                    .Properties
                    .Where(p => !p.IsPrimitive);

            foreach (var property in unvisitedProperties)
            {
                if (property.IsList)
                {
                    // The list is copied once so that every child gets a stable index i, its
                    // position within that copy.
                    var enumerable = (IEnumerable<MprObject>)property.Value;
                    var children = enumerable.ToList();

                    for (var i = 0; i < children.Count; i++)
                    {
                        var child = children[i];
                        action(child, obj, property.Name, i);
                        Visit(child, action);
                    }
                }
                else
                {
                    var prop = (MprObject)property.Value;
                    // A non-list reference that is null is skipped, so it produces no entry.
                    if (prop != null)
                    {
                        action(prop, obj, property.Name, Option.None);
                        Visit(prop, action);
                    }
                }
            }
        }

        /// <summary>
        /// True when the cached runtime type of the object's storage type carries
        /// SelectableElementAttribute.
        /// </summary>
        private static bool IsSelectableElement(MprObject obj)
        {
            var cachedType = Database.TypeCache.GetCachedType(obj.Type);
            return cachedType.CustomAttributes.Any(a => a is SelectableElementAttribute);
        }
    }

    /// <summary>
    /// Immutable position and state of one object; State is StillThere unless the caller passes
    /// another value.
    /// </summary>
    internal class ObjectInfo
    {
        public Guid ContainerID { get; }
        public string ContainerPropertyName { get; }
        public Option<int> ContainerPropertyIndex { get; }
        public bool IsSelectableElement { get; }
        public ObjectInfoState State { get; }

        public ObjectInfo(
            Guid containerID,
            string containerPropertyName,
            Option<int> containerPropertyIndex,
            bool isSelectableElement,
            ObjectInfoState state = ObjectInfoState.StillThere)
        {
            ContainerID = containerID;
            ContainerPropertyName = containerPropertyName;
            ContainerPropertyIndex = containerPropertyIndex;
            IsSelectableElement = isSelectableElement;
            State = state;
        }

    }
}
