/*
 * Carries identifiers from an older copy of a module over to its newly imported copy, so storage
 * and references stay tied to the same things. Data storage GUIDs move by matching entities,
 * attributes, indexes and associations by name or by structure. Stable IDs move by microflow name.
 * Other IDs are left to each object that needs rescuing, which is handed the old module.
 */
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Rescue;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Index = Zenranix.Modeler.DomainModels.Index;

namespace Zenranix.Modeler.Packages;

[Service]
public class PackageUtils : IPackageUtils
{
    /// <summary>
    /// Entities are handled before associations because the association checks compare parent and
    /// child entity GUIDs, and those only line up after the new entities have taken over their old
    /// GUIDs.
    /// </summary>
    public void RescueDataStorageGuids(IModule oldModule, IModule newModule)
    {
        foreach (var newEntity in newModule.DomainModel.Entities)
        {
            // Names are compared exactly with Equals; an entity with no namesake in the old module
            // keeps its own GUID, and so do its attributes and indexes.
            var matchingEntity = oldModule.DomainModel.Entities.FirstOrDefault(e => e.Name.Equals(newEntity.Name));
            if (matchingEntity == null)
            {
                continue;
            }

            newEntity.DataStorageGuid = matchingEntity.DataStorageGuid;

            foreach (var newAttribute in newEntity.Attributes)
            {
                var matchingAttribute = matchingEntity.GetAttributes(false).FirstOrDefault(attr => attr.Name.Equals(newAttribute.Name));
                if (matchingAttribute != null)
                {
                    newAttribute.DataStorageGuid = matchingAttribute.DataStorageGuid;
                }
            }

            // Attributes were rescued just above, so Normal index entries, which are compared by
            // attribute GUID, can now match the old index.
            foreach (var newIndex in newEntity.Indexes)
            {
                var matchingIndex = matchingEntity.Indexes.FirstOrDefault(index => IsIndexEqual(index, newIndex));
                if (matchingIndex != null)
                {
                    newIndex.DataStorageGuid = matchingIndex.DataStorageGuid;
                }
            }
        }

        foreach (var newAssociation in newModule.DomainModel.Associations)
        {
            var matchingAssociation = oldModule.DomainModel.AssociationsByName(newAssociation.Name).FirstOrDefault();
            if (matchingAssociation == null)
            {
                continue;
            }

            // An association with the same name only takes over the old GUID when both ends point
            // at the same entities; ThrowIfNull demands a child entity on both sides.
            if (matchingAssociation.Parent.DataStorageGuid == newAssociation.Parent.DataStorageGuid &&
                matchingAssociation.ChildEntity.ThrowIfNull().DataStorageGuid ==
                newAssociation.ChildEntity.ThrowIfNull().DataStorageGuid)
            {
                newAssociation.DataStorageGuid = matchingAssociation.DataStorageGuid;
            }
        }

        foreach (var newCrossAssociation in newModule.DomainModel.CrossAssociations)
        {
            var matchingCrossAssociation = oldModule.DomainModel.AssociationsByName(newCrossAssociation.Name).FirstOrDefault();
            if (matchingCrossAssociation == null)
            {
                continue;
            }

            if (matchingCrossAssociation.Parent.DataStorageGuid == newCrossAssociation.Parent.DataStorageGuid)
            {
                var childEntity1 = matchingCrossAssociation.ChildEntity;
                var childEntity2 = newCrossAssociation.ChildEntity;
                // For cross-module associations a missing child on either side does not block the
                // match, so then only the parent has to agree.
                if (childEntity1 == null || childEntity2 == null || childEntity1.DataStorageGuid == childEntity2.DataStorageGuid)
                {
                    newCrossAssociation.DataStorageGuid = matchingCrossAssociation.DataStorageGuid;
                }
            }
        }
    }

    public void RescueStableIDs(IModule oldModule, IModule newModule)
    {
        // Old microflows are listed once so each new microflow is looked up in memory; if several
        // old ones share a name, the first one wins.
        var matchingMicroflows = oldModule.GetAllStorageObjects<Microflow>().ToList();
        foreach (var newMicroflow in newModule.GetAllStorageObjects<Microflow>())
        {
            var matchingMicroflow = matchingMicroflows.FirstOrDefault(mf => mf.Name.Equals(newMicroflow.Name));
            if (matchingMicroflow != null)
            {
                newMicroflow.StableId = matchingMicroflow.StableId;
            }
        }
    }

    public void RescueIDs(IModule oldModule, IModule newModule)
    {
        // Each object that needs rescuing does its own lookup in the old module.
        newModule.GetAllStorageObjects<INeedRescue>().ForEach(e => e.Rescue(oldModule));
    }

    private static bool IsIndexEqual(Index index1, Index index2)
    {
        // SequenceEqual is order sensitive, so indexes over the same attributes in another order,
        // or with a different count, are not equal.
        return index1.IndexedAttributes.SequenceEqual(index2.IndexedAttributes, new GenericEqualityComparer<IndexedAttribute>(IsIndexedAttributeEqual));
    }

    private static bool IsIndexedAttributeEqual(IndexedAttribute attribute1, IndexedAttribute attribute2)
    {
        if (attribute1.Type != attribute2.Type || attribute1.Ascending != attribute2.Ascending)
        {
            return false;
        }

        switch (attribute1.Type)
        {
            case IndexedAttributeType.CreatedDate:
            case IndexedAttributeType.ChangedDate:
                // The system date attributes have no model attribute: only type and direction are compared.
                return true;
            case IndexedAttributeType.Normal:
                // Normal entries must point at the same stored attribute and have the same data
                // kind.
                return attribute1.Attribute.DataStorageGuid == attribute2.Attribute.DataStorageGuid &&
                       attribute1.Attribute.Type.GetDataType().Kind == attribute2.Attribute.Type.GetDataType().Kind;
        }

        // Any other attribute type never counts as equal.
        return false;
    }
}
