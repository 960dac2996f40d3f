/*
 * Turns a tree of object mapping elements into entities, attributes and associations inside a
 * given domain model, resolving element paths against a root schema element. Generate first
 * collapses inlinable wrappers, then picks or creates the root entity and fills it. FillEntity
 * adds attributes and then associations, and AddAssociations calls FillEntity again for each
 * child, so the tree is walked depth first. Entities for named schema types are shared through a
 * cache, and associations are shared by parent and child name. SetPositions lays out what earlier
 * Generate calls collected, so it belongs after them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
namespace Zenranix.Modeler.Integration
{
	public class WsdlToMsdDomainModelGenerator
	{
		/// <summary>
		/// Holds the entity of each Generate call; these are passed to the position setter as
		/// roots.
		/// </summary>
		private readonly IList<IEntity> rootEntities = new List<IEntity>();
		/// <summary>
		/// Holds only the entities created by GenerateEntity, not resolved system file or image
		/// entities, for layout.
		/// </summary>
		private readonly HashSet<IEntity> generatedEntities = new HashSet<IEntity>();
		/// <summary>
		/// Maps schema types with a non-empty qualified name to their entity, so every element of
		/// the same named type reuses one entity.
		/// </summary>
		private readonly Dictionary<ISchemaType, IEntity> beenThere = new Dictionary<ISchemaType, IEntity>();
		/// <summary>
		/// Keyed by parent entity and child qualified name, so a repeated child name under the same
		/// parent reuses its association.
		/// </summary>
		private readonly Dictionary<SchemaAssociation, IAssociation> associations = new Dictionary<SchemaAssociation, IAssociation>();
		private readonly IDomainModel domainModel;
		private readonly Guid guidBase;
		private readonly IElement rootElement;

		public WsdlToMsdDomainModelGenerator(IElement rootElement, IDomainModel domainModel, Guid guidBase)
		{
			this.rootElement = rootElement;
			this.domainModel = domainModel;
			this.guidBase = guidBase;
		}

		public void Generate(IObjectMappingElement objectMappingElement, SystemEntityType systemEntityType)
		{
			var inlinedElement = GetInlinedObjectMappingElement(false, objectMappingElement);
			var entity = GetEntity(inlinedElement, systemEntityType);
			var newEntity = FillEntity(entity, inlinedElement, systemEntityType);
			rootEntities.Add(newEntity);
		}

		private IObjectMappingElement GetInlinedObjectMappingElement(bool hasParent, IObjectMappingElement objectMappingElement)
		{
			if (!CanInline(hasParent, objectMappingElement))
				return objectMappingElement;

			// The recursion keeps the same hasParent flag and unwraps nested wrappers until one
			// cannot be inlined.
			return GetInlinedObjectMappingElement(hasParent, objectMappingElement.ObjectChildren.First());
		}

		/// <summary>
		/// An element can be inlined only if it is optional and has exactly one object child. At
		/// the root, that child must also have MaxOccurs 1. For example, an optional root wrapper
		/// around an unbounded list is kept, but the same wrapper nested inside a parent is
		/// replaced by its list child.
		/// </summary>
		private bool CanInline(bool hasParent, IObjectMappingElement objectMappingElement)
		{
			if (!objectMappingElement.IsOptional)
				return false;
			if (objectMappingElement.ObjectChildren.Count != 1)
				return false;
			if (!hasParent)
			{
				if (objectMappingElement.ObjectChildren.Any(c => c.MaxOccurs != 1))
					return false;
			}
			return true;
		}

		private IEntity GetEntity(IObjectMappingElement objectMappingElement, SystemEntityType systemEntityType)
		{
			// For example, Name "Order" with TypeName "Type" gives "OrderType"; this name is used
			// only for anonymous schema types.
			var suggestedName = objectMappingElement.Name;
			if (!string.IsNullOrEmpty(objectMappingElement.TypeName))
				suggestedName += objectMappingElement.TypeName;
			var correspondingElement = rootElement.FindElement(objectMappingElement.Path);
			var schemaType = correspondingElement.SchemaType;
			IEntity entity;
			if (schemaType != null && !schemaType.XmlQualifiedName.IsEmpty)
			{
				if (beenThere.ContainsKey(schemaType))
					entity = beenThere[schemaType];
				else
				{
					entity = GenerateEntity(schemaType.XmlQualifiedName.Name, systemEntityType);
					beenThere[schemaType] = entity;
				}
			}
			else
			{
				entity = GenerateEntity(suggestedName, systemEntityType);
			}

			return entity;
		}

		private void AddAssociations(IEntity parentEntity, IObjectMappingElement objectMappingElement, SystemEntityType systemEntityType)
		{
			// Children are inlined with hasParent true, so a single-child optional wrapper around
			// a repeated element is skipped even though a root wrapper of that kind would not be.
			var objectChildren = objectMappingElement.ObjectChildren.Select(c => GetInlinedObjectMappingElement(true, c));
			foreach (var childElement in objectChildren)
			{
				var association = new SchemaAssociation(parentEntity, childElement.QualifiedName);
				IEntity childEntity;
				if (associations.ContainsKey(association))
				{
					// The association was added on the child entity, so its Parent is the child
					// entity.
					childEntity = associations[association].Parent;
				}
				else
				{
                    // A child entity is created or looked up with no system type; only the root
                    // may resolve to a file or image entity.
                    childEntity = GetEntity(childElement, SystemEntityType.None);
                    string associationName;
                    if (objectMappingElement is ImportObjectMappingElement && beenThere.ContainsValue(childEntity))
                    {
                        // When the child's entity is a cached shared type, the association is
                        // named after the parent and the element, for example "Order_Address".
                        // This keeps several uses of one type apart, and the container makes the
                        // name unique.
                        associationName = childEntity.Container.GetUniqueAssociationName(parentEntity.Name + "_" + childElement.QualifiedName.Name, true);
                    }
                    else
                        associationName = childEntity.Container.GetUniqueAssociationName(childEntity.Name, parentEntity.Name, true);
					var iAssociation = (Zenranix.Modeler.DomainModels.Association) childEntity.AddAssociation(parentEntity, associationName);
					iAssociation.Guid = GuidUtil.Create(guidBase, associationName + "-AssociationGuid");
					iAssociation.ID = GuidUtil.Create(guidBase, associationName + "-AssociationID");
					// A repeated child becomes a reference set. A single child becomes a reference
					// owned by both sides, unless it points back to the same entity.
					if (childElement.IsMany)
						iAssociation.Type = AssociationType.ReferenceSet;
					else
					{
						iAssociation.Type = AssociationType.Reference;
						if (childEntity != parentEntity)
							iAssociation.Owner = AssociationOwner.Both;
					}
					associations[association] = iAssociation;
				}
				childElement.Association = associations[association];
				// The root's system type is passed down, so under a FileDocument or Image root no
				// new attributes are created anywhere in the tree.
				FillEntity(childEntity, childElement, systemEntityType);
			}
		}

		private IEntity FillEntity(IEntity newEntity, IObjectMappingElement objectMappingElement, SystemEntityType systemEntityType)
		{
			objectMappingElement.Entity = newEntity;
			AddAttributes(newEntity, objectMappingElement, systemEntityType);
			AddAssociations(newEntity, objectMappingElement, systemEntityType);
			return newEntity;
		}

		private IAttr GetAttribute(IEntity newEntity, SystemEntityType systemEntityType, IValueMappingElement child)
		{
			// An existing attribute with the element's name is reused, and system file and image
			// entities get no new ones.
			var alreadyPresentAttribute = newEntity.GetAttributes(true, true, false).FirstOrDefault(a => a.Name == child.QualifiedName.Name);
			if (alreadyPresentAttribute != null)
				return alreadyPresentAttribute;
			if (systemEntityType == SystemEntityType.FileDocument || systemEntityType == SystemEntityType.Image)
				return null;
			var name = NameUtil.ReplaceInvalidChars(child.QualifiedName.Name, true);
			var attribute = new Attr(newEntity, name, AttrUtil.ToAttributeType(child.XmlDataType));
			attribute.Guid = GuidUtil.Create(guidBase, newEntity.Name + "_" + name + "-AttributeGuid");
			attribute.ID = GuidUtil.Create(guidBase, newEntity.Name + "_" + name + "-AttributeID");
			var stringType = attribute.Type as StringAttributeType;
			if (stringType != null)
			{
				var element = rootElement.FindElement(child.Path);
				// A string attribute takes the schema element's max length, unless the element
				// reports -1.
				if (element != null && element.IsValueType && element.MaxLength != -1)
					stringType.Length = element.MaxLength;
			}
			return attribute;
		}

		private void AddAttributes(IEntity newEntity, IObjectMappingElement objectMappingElement, SystemEntityType systemEntityType)
		{
			foreach (var child in objectMappingElement.ValueChildren)
			{
				var attribute = GetAttribute(newEntity, systemEntityType, child);
				if (attribute != null)
				{
					child.Attribute = attribute;
					// The attribute is added only when it is new, because GetAttribute may have
					// returned one already on the entity.
					if (newEntity.GetAttributes(true, true, false).All(a => a.Name != attribute.Name))
						newEntity.AddAttribute((Attr) attribute, -1);
				}
			}
		}

		private IEntity GenerateEntity(string suggestedName, SystemEntityType systemEntityType)
		{
			switch (systemEntityType)
			{
				// FileDocument and Image resolve the existing system entities instead of creating
				// new ones, so they are not tracked for layout.
				case SystemEntityType.FileDocument:
					return SystemModule.FileDocumentId.Resolve(domainModel);
				case SystemEntityType.Image:
					return SystemModule.ImageId.Resolve(domainModel);
			}
			var entity = new Entity(domainModel, domainModel.GetUniqueEntityName(suggestedName, true));
			// The Guid and ID are derived from the guid base and the suggested name, not from the
			// unique name given to the entity.
			entity.Guid = GuidUtil.Create(guidBase, suggestedName + "-EntityGuid");
			entity.ID = GuidUtil.Create(guidBase, suggestedName + "-EntityID");
			generatedEntities.Add(entity);
			domainModel.AddEntity(entity);
			switch (systemEntityType)
			{
				case SystemEntityType.DerivedFromFileDocument:
					entity.SetGeneralization(SystemModule.FileDocumentId);
					break;
				case SystemEntityType.DerivedFromImage:
					entity.SetGeneralization(SystemModule.ImageId);
					break;
				// Entities that do not derive from a system file or image type are made
				// non-persistable.
				default:
					entity.SetPersistable(false);
					break;
			}
			return entity;
		}

		public void SetPositions()
		{
			var positionSetter = new PositionSetter(domainModel, generatedEntities, rootEntities);
			positionSetter.SetPositions();
		}
	}
}
