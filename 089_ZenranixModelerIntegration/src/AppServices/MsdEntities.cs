/*
 * Flat, serializable records for the domain model part of a service description. MsdEntity,
 * MsdAttribute and MsdAssociation copy names, GUIDs, types and diagram positions from modeler
 * objects, and MsdDomainModel groups them into lists. Each type has a constructor that reads a
 * live model object and a parameterless one used when JSON is read back through
 * MsdDomainModel.FromJsonString. Enum values are stored as their ToString text.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.Utils;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.AppServices
{
    /// <summary>
    /// One association; its ends are named through EntityUtil.GetMsdName, while MsdEntity stores
    /// the plain entity Name.
    /// </summary>
    public class MsdAssociation
    {
        public MsdAssociation(IAssociation abstractAssociation)
        {
            Name = abstractAssociation.Name;
            Guid = abstractAssociation.Guid.ToString();
            AssociationOwner = abstractAssociation.Owner.ToString();
            AssociationType = abstractAssociation.Type.ToString();
            ChildEntityName = EntityUtil.GetMsdName(abstractAssociation.ChildEntity);
            ParentEntityName = EntityUtil.GetMsdName(abstractAssociation.Parent);
            ParentDeleteBehavior = abstractAssociation.DeleteBehavior.ParentDeleteBehavior.ToString();
            ChildDeleteBehavior = abstractAssociation.DeleteBehavior.ChildDeleteBehavior.ToString();
            // Only the concrete Association type carries diagram connection points; every other
            // path leaves the four coordinates at zero.
            var association = abstractAssociation as Association;
            if (association != null)
            {
                AssociationKind = "Association";
                ParentX = association.ParentConnection.X;
                ParentY = association.ParentConnection.Y;
                ChildX = association.ChildConnection.X;
                ChildY = association.ChildConnection.Y;
            }
            else if (abstractAssociation.ChildEntity.IsSystemEntity() || abstractAssociation.Parent.IsSystemEntity())
            {
                AssociationKind = "CrossAssociation";
            }
            else
            {
                //If we don't have a ParentConnection or ChildConnection we still have to add the Association in the Modeler,
                //assume that this is a weird situation and set the association kind to Association.
                AssociationKind = "Association";
            }
        }

        /// <summary>
        /// Used by the deserializer, which then fills the properties from JSON.
        /// </summary>
        [UsedImplicitly]
        public MsdAssociation() { }

        [UsedImplicitly]
        public string Name { get; set; }

        [UsedImplicitly]
        public string Guid { get; set; }

        [UsedImplicitly]
        public string ParentEntityName { get; set; }

        [UsedImplicitly]
        public string ChildEntityName { get; set; }

        [UsedImplicitly]
        public string AssociationType { get; set; }

        [UsedImplicitly]
        public string AssociationOwner { get; set; }

        [UsedImplicitly]
        public string ParentDeleteBehavior { get; set; }

        [UsedImplicitly]
        public string ChildDeleteBehavior { get; set; }

        [UsedImplicitly]
        public string AssociationKind { get; set; }

        [UsedImplicitly]
        public int ParentX { get; set; }

        [UsedImplicitly]
        public int ParentY { get; set; }

        [UsedImplicitly]
        public int ChildX { get; set; }

        [UsedImplicitly]
        public int ChildY { get; set; }
    }

    /// <summary>
    /// One attribute in an entity's Attributes list; the type is stored as its enum text and the
    /// default value comes through GetDefaultValue.
    /// </summary>
    public class MsdAttribute
    {
        public MsdAttribute(Zenranix.Modeler.DomainModels.IAttr attribute)
        {
            Name = attribute.Name;
            Guid = attribute.Guid.ToString();
            AttributeType = attribute.Type.ToString();
            DefaultValue = attribute.GetDefaultValue();
            Length = attribute.Length;
        }

        [UsedImplicitly]
        public MsdAttribute()
        {
        }

        [UsedImplicitly]
        public string Name { get; set; }

        [UsedImplicitly]
        public string Guid { get; set; }

        [UsedImplicitly]
        public string AttributeType { get; set; }

        [UsedImplicitly]
        public string DefaultValue { get; set; }

        [UsedImplicitly]
        public int Length { get; set; }
    }

    public class MsdDomainModel
    {
        /// <summary>
        /// Starts with empty lists, so a model built without entities, or read from JSON that omits
        /// a list, has empty collections rather than null.
        /// </summary>
        public MsdDomainModel()
        {
            Entities = new List<MsdEntity>();
            Associations = new List<MsdAssociation>();
        }

        [UsedImplicitly]
        public IList<MsdEntity> Entities { get; set; }

        [UsedImplicitly]
        public IList<MsdAssociation> Associations { get; set; }

        /// <summary>
        /// Reads the domainmodel.json text of a package; MsdParser calls it only for version 1
        /// packages.
        /// </summary>
        public static MsdDomainModel FromJsonString(string jsonString)
        {
            var domainModel = SerializationHelper.Deserialize<MsdDomainModel>(jsonString);
            return domainModel;
        }
    }

    public class MsdEntity
    {
        public MsdEntity(IEntity entity, IEnumerable<IAttr> customAttributes)
        {
            Name = entity.Name;
            // An entity without a generalization gets an empty string rather than null.
            GeneralizationName = entity.HasGeneralization ? EntityUtil.GetMsdName(entity.Generalization) : string.Empty;
            Persistable = entity.Persistable;
            Guid = entity.Guid.ToString();
            LocationX = entity.Location.X;
            LocationY = entity.Location.Y;
            // Only the attributes the caller passes are written, which MsdBuilder narrows to those
            // the published operations expose.
            Attributes = customAttributes.Select(attribute => new MsdAttribute(attribute)).ToList();
        }

        [UsedImplicitly]
        public MsdEntity()
        {
            // The deserialization path also gets an empty Attributes list when the JSON has none.
            Attributes = new List<MsdAttribute>();
        }

        [UsedImplicitly]
        public string Name { get; set; }

        [UsedImplicitly]
        public string Guid { get; set; }

        [UsedImplicitly]
        public string GeneralizationName { get; set; }

        [UsedImplicitly]
        public bool Persistable { get; set; }

        [UsedImplicitly]
        public int LocationX { get; set; }

        [UsedImplicitly]
        public int LocationY { get; set; }

        [UsedImplicitly]
        public IList<MsdAttribute> Attributes { get; set; }
    }
}
