/*
 * Maps mapping elements onto entities that already exist in a domain model and creates none. Each
 * element's entity is found by name, optionally through a caller-supplied table. Its value
 * children are then bound to attributes and its object children to associations, recursing into
 * the entity on each association's far side.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.WebServices;

namespace Zenranix.Modeler.Integration
{
	public class DomainModelFinderStrategy : IDomainModelMappingStrategy
	{
		public IEntity Map(IList<IObjectMappingElement> mappingElements, IDomainModel domainModel, IDictionary<string, IEntity> predefinedParameterNameMapping = null)
		{
			List<IEntity> entities = new List<IEntity>();
			foreach (IObjectMappingElement mappingElement in mappingElements)
			{
				var entity = Map(mappingElement, domainModel, predefinedParameterNameMapping);
				entities.Add(entity);
			}

			// Every element is mapped, but only the first result is returned, and it may be null
			// when no entity matched.
			return entities.FirstOrDefault();
		}

		private IEntity Map(IObjectMappingElement mappingElement, IDomainModel domainModel, IDictionary<string, IEntity> predefinedParameterNameMapping)
		{
			//Get entity name
			var entityName = mappingElement.Name;
			// A type name is appended directly, so Name "Order" with TypeName "Type" looks up
			// "OrderType".
			if (!string.IsNullOrEmpty(mappingElement.TypeName))
				entityName += mappingElement.TypeName;

			//Get entity
			IEntity entity = FindEntity(entityName, domainModel, predefinedParameterNameMapping);
			if (entity != null)
				MapEntity(entity, mappingElement);
			return entity;
		}

		private IEntity FindEntity(string entityName, IDomainModel domainModel, IDictionary<string, IEntity> predefinedParameterNameMapping)
		{
			IEntity entity;
			// The predefined table wins; the domain model is searched only when the table is
			// absent or lacks the name.
			if (predefinedParameterNameMapping == null ||
			    !predefinedParameterNameMapping.TryGetValue(entityName, out entity))
			{
				entity = domainModel.FindEntity(entityName, true);
			}
			return entity;
		}

		private void MapEntity(IEntity entity, IObjectMappingElement mappingElement)
		{
			mappingElement.Entity = entity;
			MapAttributes(entity, mappingElement);
			MapAssociations(entity, mappingElement);
		}

		private void MapAttributes(IEntity entity, IObjectMappingElement mappingElement)
		{
			var attributes = entity.GetAttributes(true, true, false);

			foreach (var valueMappingElement in mappingElement.GetChildren<IValueMappingElement>())
			{
				string attributeName = valueMappingElement.Name;
				// Attributes are matched by exact name; value elements without a match are left
				// unbound.
				var attribute = attributes.FirstOrDefault(a => a.Name == attributeName);
				if (attribute != null)
				{
					valueMappingElement.Attribute = attribute;
				}
			}
		}

		private void MapAssociations(IEntity parentEntity, IObjectMappingElement mappingElement)
		{
			// Deferred query that is evaluated again for each child; pairs with no entity on the
			// other side are dropped.
			var associations = from association in parentEntity.GetAssociations(true, AssociationDirection.Both, AssociationType.ReferenceSet, false)
							   where association.OtherSide(parentEntity) != null
							   select new {Association = association, OtherEntity = association.OtherSide(parentEntity)};

			var mappingElements = mappingElement.Children.Select(c => GetMappedObjectElement(true, c));

			foreach (IObjectMappingElement childMappingElement in mappingElements)
			{
				var entityName = childMappingElement.Name;
				// A child binds to the first association whose far entity has the child's name;
				// unmatched children are left alone.
				var association = associations.FirstOrDefault(a => a.OtherEntity.Name == entityName);
				if (association != null)
				{
					childMappingElement.Association = association.Association;
					MapEntity(association.OtherEntity, childMappingElement);
				}
			}
		}

		private IObjectMappingElement GetMappedObjectElement(bool hasParent, IObjectMappingElement mappingElement)
		{
			// Import elements are never inlined. An export element is replaced by whatever its
			// first child resolves to unless MayNotBeInlined holds, so a chain of single-child
			// wrappers collapses to the innermost element that must stay.
			if (mappingElement is ImportObjectMappingElement)
				return mappingElement;

			ExportObjectMappingElement exportMappingObjectElement = mappingElement as ExportObjectMappingElement;
			
			if (MayNotBeInlined(hasParent, exportMappingObjectElement))
				return mappingElement;
			
			var firstMapping =
				mappingElement.Children.Select(
					childMappingElement => GetMappedObjectElement(hasParent, childMappingElement)).First();

			return firstMapping;
		}

		private bool MayNotBeInlined(bool hasParent, ExportObjectMappingElement mappingElement)
		{
			// Inlining is blocked in three cases: the element must be mapped, it has other than
			// exactly one export object child, or, without a parent, one of its export children
			// can occur other than once.
			return mappingElement.MustBeMapped || (mappingElement.GetChildren<ExportObjectMappingElement>().Count != 1
			       || (hasParent == false && mappingElement.GetChildren<ExportObjectMappingElement>().Any(c => c.MaxOccurs != 1)));
		}
	}
}
