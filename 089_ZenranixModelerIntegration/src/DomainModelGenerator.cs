/*
 * Walks a tree of object mapping elements and fills in the domain model behind it. For each object
 * element it picks or creates an entity, may make that entity a specialization of its parent's
 * entity, then either marks the element as a parameter or wires an association, and finds or
 * creates attributes for its value children before recursing into its object children. Messages
 * collects a readable log, with empty strings used as separators between groups. generatedEntities
 * and rootEntities are filled during Generate and read by SetPositions, so positions should be set
 * only after generation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Integration
{
	public class DomainModelGenerator
	{
		private readonly IDomainModel domainModel;
		private readonly MapAutomaticallySettings mapAutomaticallySettings;
		private readonly IRootMappingElementContainer rootMappingContainer;
		/// <summary>
		/// Entities handed to the layouter as starting points: the top entity of each Generate
		/// call, plus entities created in this run that sit under a choice or inheritance parent.
		/// </summary>
		private readonly IList<IEntity> rootEntities = new List<IEntity>();
		/// <summary>
		/// Entities created by this instance, as opposed to entities found in the model;
		/// SetGeneralization and the layouter use it to tell the two apart.
		/// </summary>
		private readonly HashSet<IEntity> generatedEntities = new HashSet<IEntity>();

		public DomainModelGenerator(IRootMappingElementContainer rootMappingContainer, IDomainModel domainModel, MapAutomaticallySettings mapAutomaticallySettings)
		{
			this.rootMappingContainer = rootMappingContainer;
			this.domainModel = domainModel;
			this.mapAutomaticallySettings = mapAutomaticallySettings;

			Messages = new List<String>();
		}

		public IList<String> Messages { get; }

		/// <summary>
		/// Entities are resolved while walking the tree, so the root element's entity is only known
		/// afterwards, and it is added to rootEntities after any entities that SetGeneralization
		/// added.
		/// </summary>
		public void Generate(IObjectMappingElement rootObjectMappingElement)
		{
			FindOrCreateParameterEntity();
			AddObjectMappingElement(rootObjectMappingElement);
			rootEntities.Add(rootObjectMappingElement.Entity);
		}

		/// <summary>
		/// Only writes messages and changes no model state: an empty separator line, then one of
		/// two notes, depending on whether the import mapping already has a parameter. Containers
		/// that are not import mappings get no messages.
		/// </summary>
		private void FindOrCreateParameterEntity()
		{
			var importMapping = rootMappingContainer as IImportMapping;
			if (importMapping == null)
			{
				return;
			}

			Messages.Add(String.Empty);
			if (importMapping.HasParameter)
			{
				Messages.Add($"Did not change parameter entity selection '{importMapping.ParameterDataType}'.");
				return;
			}

			Messages.Add("Did not create parameter entity.");
		}

		/// <summary>
		/// Without AllowOverwrite a new entity is always created and replaces any existing
		/// selection. With it, an existing selection is kept, otherwise an entity with the
		/// element's name is reused, and only if none is found is a new one created.
		/// </summary>
		private void FindOrCreateEntity(IObjectMappingElement objectMappingElement)
		{
			IEntity CreateNewEntity(IMappingElement mappingElement)
			{
				var entityName = mappingElement.DisplayMapAutomaticallyName;
				var entityIdentifier = domainModel.GetUniqueEntityName(entityName, true);
				// When the settings have no image, an empty byte array is used instead.
				var newEntity = new Entity(domainModel, entityIdentifier) { ImageData = mapAutomaticallySettings.ImageData ?? new byte[0] };
				// New entities are non-persistable, which matters later because SetGeneralization
				// only links entities whose Persistable flags match.
				newEntity.SetPersistable(false);
				domainModel.AddEntity(newEntity);
				generatedEntities.Add(newEntity);
				Messages.Add(String.Empty);
				Messages.Add($"Created entity '{newEntity.Identifier}' and used it in object mapping element '{mappingElement.DisplayNameAndType}'.");
				return newEntity;
			}

			if (!mapAutomaticallySettings.AllowOverwrite)
			{
				objectMappingElement.Entity = CreateNewEntity(objectMappingElement);
				return;
			}

			if (objectMappingElement.Entity != null)
			{
				Messages.Add(String.Empty);
				Messages.Add($"Did not change entity selection '{objectMappingElement.EntityId}' in object mapping element '{objectMappingElement.DisplayNameAndType}'.");
				return;
			}

			var entity = EntityUtil.FindEntity(domainModel, objectMappingElement.DisplayMapAutomaticallyName, false);
			if (entity != null)
			{
				Messages.Add(String.Empty);
				Messages.Add($"Found entity '{entity.Identifier}' and used it in object mapping element '{objectMappingElement.DisplayNameAndType}'.");
			}
			else
			{
				entity = CreateNewEntity(objectMappingElement);
			}

			objectMappingElement.Entity = entity;
		}

		/// <summary>
		/// Does nothing when the parent element has no entity and keeps any attribute already
		/// chosen. Otherwise it reuses an attribute whose name matches the element name, ignoring
		/// case, and only then creates one from the element's primitive type.
		/// </summary>
		private void FindOrCreateAttribute(IValueMappingElement valueMappingElement)
		{
			var entity = valueMappingElement.DirectParent.Entity;
			if (entity == null)
			{
				return;
			}

			if (valueMappingElement.Attribute != null)
			{
				Messages.Add($"Did not change attribute selection '{valueMappingElement.Attribute.Identifier}' in value mapping element '{valueMappingElement.DisplayNameAndType}'.");
				return;
			}

			var attributeName = valueMappingElement.DisplayMapAutomaticallyName;
			var attribute = entity.GetAttributes(true, true, false).FirstOrDefault(a => String.Equals(a.Name, attributeName, StringComparison.CurrentCultureIgnoreCase));
			if (attribute != null)
			{
				Messages.Add($"Found attribute '{attribute.Identifier}' and used it in value mapping element '{valueMappingElement.DisplayNameAndType}'.");
			}
			else
			{
				var type = valueMappingElement.PrimitiveType.ToAttributeType();
				// The new attribute and its type refer to each other: the type's Container is set
				// to the attribute that holds it.
				type.Container = attribute = new Attr(entity, attributeName, type);
				entity.AddAttribute((Attr)attribute);

				var stringAttributeType = attribute.Type as StringAttributeType;
				if (stringAttributeType != null)
				{
					// A MaxLength of -1 is stored as length 0, so -1 gives 0 and 200 gives 200.
					stringAttributeType.Length = valueMappingElement.MaxLength == -1 ? 0 : valueMappingElement.MaxLength;
				}

				Messages.Add($"Created attribute '{attribute.Identifier}' and used it in value mapping element '{valueMappingElement.DisplayNameAndType}'.");
			}

			valueMappingElement.Attribute = attribute;
		}

		/// <summary>
		/// The entity is resolved first because the generalization, association and attribute steps
		/// all read it. Children are visited after their parent so they can see the parent's entity
		/// through DirectParent. An element that becomes a parameter gets no association.
		/// </summary>
		private void AddObjectMappingElement(IObjectMappingElement objectMappingElement)
		{
			FindOrCreateEntity(objectMappingElement);
			SetGeneralization(objectMappingElement);

			if (!SetParameter(objectMappingElement))
			{
				SetAssociations(objectMappingElement);
			}

			foreach (var valueChild in objectMappingElement.ValueChildren)
			{
				FindOrCreateAttribute(valueChild);
			}

			foreach (var objectChild in objectMappingElement.ObjectChildren)
			{
				AddObjectMappingElement(objectChild);
			}
		}

		/// <summary>
		/// Returns whether the element was switched to parameter handling, which tells the caller
		/// to skip associations.
		/// </summary>
		private static Boolean SetParameter(IObjectMappingElement objectMappingElement)
		{
			var canSetParameter = objectMappingElement.CanSetParameter;
			if (canSetParameter)
			{
				objectMappingElement.ObjectHandling = ObjectHandlingEnum.Parameter;
			}

			return canSetParameter;
		}

		/// <summary>
		/// Applies only to elements whose direct parent is a choice or inheritance type. A
		/// generated entity there is added to rootEntities even when no generalization is set
		/// below.
		/// </summary>
		private void SetGeneralization(IObjectMappingElement objectMappingElement)
		{
			if (objectMappingElement.Entity == null)
			{
				return;
			}

			if (objectMappingElement.DirectParent == null)
			{
				return;
			}

			if (!objectMappingElement.DirectParent.IsChoiceOrInheritanceType)
			{
				return;
			}

			var entity = objectMappingElement.Entity;
			if (generatedEntities.Contains(entity))
			{
				rootEntities.Add(entity);
			}

			var parentEntity = objectMappingElement.DirectParent.Entity;
			// Skips entities that already have a generalization, and skips when the entity is
			// already among the parent's generalizations, which would form a cycle.
			if (entity.HasGeneralization || parentEntity == null || parentEntity.GeneralizationsIncludingSelf().Contains(entity))
			{
				return;
			}

			// Generalization is set only when both entities have the same Persistable flag.
			// Because newly created entities are non-persistable, they attach only to
			// non-persistable parents.
			if (parentEntity.Persistable == entity.Persistable)
			{
				entity.SetGeneralization(parentEntity);
				Messages.Add($"Set generalization of '{entity.Identifier}' to entity '{parentEntity.Name}'.");
			}
			else
			{
				Messages.Add($"Did not change generalization of '{entity.Identifier}' because it would impact the entity persistency.");
			}
		}

		/// <summary>
		/// Tries in order: keep a locked selection, copy the association of a choice or inheritance
		/// parent on import, keep a selection that is still allowed, take the first allowed
		/// association, and finally create a new association to the ancestor entity. When there is
		/// no ancestor entity, nothing happens and no message is written.
		/// </summary>
		private void SetAssociations(IObjectMappingElement objectMappingElement)
		{
			if (objectMappingElement.Entity == null)
			{
				return;
			}

			if (!objectMappingElement.CanSetAssociation)
			{
				Messages.Add($"Did not change association selection '{objectMappingElement.AssociationId}' in object mapping element '{objectMappingElement.DisplayNameAndType}'.");
				return;
			}

			// Import children of a choice or inheritance parent reuse the parent's association id.
			// A message is written only when that id is not null.
			if (objectMappingElement.IsImport && objectMappingElement.DirectParent != null && objectMappingElement.DirectParent.IsChoiceOrInheritanceType)
			{
				objectMappingElement.AssociationId = objectMappingElement.DirectParent.AssociationId;
				if (objectMappingElement.AssociationId != null)
				{
					Messages.Add($"Found association '{objectMappingElement.AssociationId}' and used it in object mapping element '{objectMappingElement.DisplayNameAndType}'.");
				}
				return;
			}

			var ancestorEntity = objectMappingElement.GetAncestorEntity(false, false, true);
			var allowedAssociations = objectMappingElement.GetAllowedAssociations();
			if (allowedAssociations.Contains(objectMappingElement.Association))
			{
				Messages.Add($"Did not change association selection '{objectMappingElement.AssociationId}' in object mapping element '{objectMappingElement.DisplayNameAndType}'.");
				return;
			}

			var association = allowedAssociations.FirstOrDefault();
			if (association != null)
			{
				Messages.Add($"Found association '{association.Identifier}' and used it in object mapping element '{objectMappingElement.DisplayNameAndType}'.");

				objectMappingElement.AssociationId = association.Identifier;
				return;
			}

			if (ancestorEntity != null)
			{
				var entity = objectMappingElement.Entity;
				// Owner is Both only for a single-valued element whose entity differs from the
				// ancestor. A many-valued element, or a self-reference, gets Default.
				var owner = !objectMappingElement.GetIsMany() && entity != ancestorEntity ? AssociationOwner.Both : AssociationOwner.Default;
				if (entity.CanAddAssociation(ancestorEntity, owner))
				{
					// The name is made unique; with pattern "{0}_{1}" an entity Order and ancestor
					// Customer give a name like Order_Customer.
					var name = domainModel.GetUniqueAssociationName(entity.Name, ancestorEntity.Name, allowNameCapture: true, namePattern: "{0}_{1}");
					// The new association runs from the element's entity to the ancestor entity
					// and is made a Reference association.
					var assoc = entity.AddAssociation(ancestorEntity, name);
					assoc.Type = AssociationType.Reference;
					assoc.Owner = owner;

					Messages.Add($"Created association '{assoc.Identifier}' and used it in object mapping element '{objectMappingElement.DisplayNameAndType}'.");
					objectMappingElement.AssociationId = assoc.Identifier;
				}
				else
				{
					Messages.Add("Cannot create association because that is not allowed for '" + objectMappingElement.DisplayNameAndType + "'.");
				}

				return;
			}
		}

		/// <summary>
		/// Lays out only the entities recorded during Generate, using rootEntities as starting
		/// points.
		/// </summary>
		public void SetPositions()
		{
			new EntityLayouter(domainModel, generatedEntities, rootEntities).Layout();
		}
	}
}
