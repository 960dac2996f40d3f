/*
 * Builds a map from the ID of every object in either version to where it sits and whether it
 * changed existence. The new contents are walked first, marking each object as created or still
 * there; the base contents are walked second and only add objects absent from the new version, as
 * deleted. An object present in both versions therefore keeps its container and position from the
 * new version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Database;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DiffLib;

[Service]
class ObjectInformationCollector : IObjectInformationCollector
{
    public Dictionary<Guid, ObjectInfo> GetObjectInformation(
        MprObject baseContents,
        Dictionary<Guid, MprObject> baseDictionary,
        MprObject newContents,
        Dictionary<Guid, MprObject> newDictionary
    )
    {
        var objectInfos = new Dictionary<Guid, ObjectInfo>();

        // The root has no container, so it names itself with an empty property name and no index,
        // counts as selectable and keeps the default StillThere state.
        objectInfos.Add(newContents.ID, new ObjectInfo(newContents.ID, "", Option.None, true));

        Visit(newContents, (obj, container, containerPropertyName, containerPropertyIndex) =>
        {
            var state = baseDictionary.ContainsKey(obj.ID) ? ObjectInfoState.StillThere : ObjectInfoState.Created;
            // Assignment by indexer means an ID visited twice in the new tree keeps its last
            // visit.
            objectInfos[obj.ID] = new ObjectInfo(container.ID, containerPropertyName, containerPropertyIndex,
                IsSelectableElement(obj), state);
        });

        Visit(baseContents, (obj, container, containerPropertyName, containerPropertyIndex) =>
        {
            // no need to go further if it has already been recorded
            if (!objectInfos.ContainsKey(obj.ID))
            {
                objectInfos[obj.ID] = new ObjectInfo(container.ID, containerPropertyName, containerPropertyIndex,
                    IsSelectableElement(obj), ObjectInfoState.Deleted);
            }
        });

        return objectInfos;
    }

    /// <summary>
    /// Depth-first pre-order walk over non-primitive properties: the action sees each child before
    /// its descendants, list children get their index and single references get None. Null single
    /// references are skipped, and the starting object itself is never passed to the action.
    /// </summary>
    static void Visit(MprObject obj, Action<MprObject, MprObject, string, Option<int>> action)
    {
        foreach (var p in obj.Properties.Where(p => !p.IsPrimitive))
        {
            if (p.IsList)
            {
                // The list value is cast to IReadOnlyList<MprObject> and copied before iterating.
                var list = ((IReadOnlyList<MprObject>) p.Value).ToList();
                for (var i = 0; i < list.Count; i++)
                {
                    var child = list[i];
                    action(child, obj, p.Name, i);
                    Visit(child, action);
                }
            }
            else
            {
                var child = (MprObject) p.Value;
                if (child != null)
                {
                    action(child, obj, p.Name, Option.None);
                    Visit(child, action);
                }
            }
        }
    }

    static bool IsSelectableElement(MprObject obj)
    {
        // An object is selectable when the cached type for its type name carries
        // SelectableElementAttribute.
        return TypeCache.GetCachedType(obj.Type).CustomAttributes.Any(a => a is SelectableElementAttribute);
    }
}
