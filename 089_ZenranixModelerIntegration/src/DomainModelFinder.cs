/*
 * Links a tree of object mapping elements to domain model entities by name. The public Map
 * resolves each top-level element's entity, preferring a caller-supplied name table. It then
 * writes the entity, the matching attributes, and either parameter handling or an association onto
 * the element, and recurses into object children. Before recursing, optional wrapper elements with
 * a single object child are skipped so the mapping lands on the inner element. Results are written
 * into the elements themselves.
 */
namespace Zenranix.Modeler.Integration
{
    using System.Collections.Generic;
    using System.Linq;
    using Zenranix.Modeler.DomainModels;
    using Zenranix.Modeler.Utility;

    public class DomainModelFinder
    {
        /// <summary>
        /// Every element is mapped for its side effects, but only the first element's entity is
        /// returned; the result is null when that element found no entity or the sequence is empty.
        /// </summary>
        public IEntity Map(IEnumerable<IObjectMappingElement> mappingElements, IDomainModel domainModel, IDictionary<string, IEntity> predefinedEntityNameMapping = null)
        {
            var entities = new List<IEntity>();
            foreach (var mappingElement in mappingElements)
            {
                var entity = Map(mappingElement, domainModel, predefinedEntityNameMapping);
                entities.Add(entity);
            }

            return entities.FirstOrDefault();
        }

        private IEntity Map(IObjectMappingElement mappingElement, IDomainModel domainModel, IDictionary<string, IEntity> predefinedEntityNameMapping)
        {
            var entityName = mappingElement.Name;
            if (!string.IsNullOrEmpty(mappingElement.TypeName))
            {
                // The type name is appended with no separator, so name Order with type name Item
                // is looked up as OrderItem.
                entityName += mappingElement.TypeName;
            }

            var entity = this.FindEntity(entityName, domainModel, predefinedEntityNameMapping);
            if (entity != null)
            {
                this.MapEntity(entity, mappingElement);
                // Children are mapped only when this element found an entity; otherwise the whole
                // subtree is left untouched.
                this.MapChildren(mappingElement, domainModel);
            }

            return entity;
        }

        private IEntity FindEntity(string entityName, IDomainModel domainModel, IDictionary<string, IEntity> predefinedEntityNameMapping)
        {
            IEntity entity;
            // The predefined table wins when it holds the name; a missing table or a missing key
            // falls back to a search of the domain model.
            if (predefinedEntityNameMapping == null || !predefinedEntityNameMapping.TryGetValue(entityName, out entity))
            {
                entity = EntityUtil.FindEntity(domainModel, entityName, true);
            }

            return entity;
        }

        private void MapEntity(IEntity entity, IObjectMappingElement mappingElement)
        {
            mappingElement.Entity = entity;
            this.MapAttributes(entity, mappingElement);
            // Elements that can be parameters get parameter handling instead, so their Association
            // is never set here.
            if (mappingElement.CanSetParameter)
            {
                mappingElement.ObjectHandling = ObjectHandlingEnum.Parameter;
            }
            else
            {
                this.MapAssociations(mappingElement);
            }
        }

        private void MapAttributes(IEntity entity, IObjectMappingElement mappingElement)
        {
            var attributes = entity.GetAttributes(true, true);
            foreach (var child in mappingElement.ValueChildren)
            {
                var attributeName = child.Name;
                var attribute = attributes.FirstOrDefault((a) =>
                {
                    return a.Name == attributeName;
                });
                if (attribute != null)
                {
                    child.Attribute = attribute;
                }
            }
        }

        private void MapAssociations(IObjectMappingElement mappingElement)
        {
            var allowedAssociations = mappingElement.GetAllowedAssociations();
            if (!allowedAssociations.Any())
            {
                return;
            }

            var pathStepCount = mappingElement.Path.Steps.Count;
            // The suggested association name comes from the second-to-last path step, so the path
            // must have at least two steps. A name that matches no allowed association sets
            // Association to null.
            var suggestedAssociationName = mappingElement.Path.Steps[pathStepCount - 2].GetElementName();
            var association = allowedAssociations.FirstOrDefault(a => a.Name == suggestedAssociationName);
            mappingElement.Association = association;
        }

        private void MapChildren(IObjectMappingElement mappingElement, IDomainModel domainModel)
        {
            var children = mappingElement.ObjectChildren.Select(c => this.GetInlinedObjectMappingElement(true, c));
            foreach (var child in children)
            {
                var name = child.Name;
                // Children are looked up by their name alone, without the type name suffix or the
                // predefined table used for top-level elements.
                var entity = EntityUtil.FindEntity(domainModel, name, true);
                if (entity != null)
                {
                    this.MapEntity(entity, child);
                    this.MapChildren(child, domainModel);
                }
            }
        }

        private IObjectMappingElement GetInlinedObjectMappingElement(bool hasParent, IObjectMappingElement objectMappingElement)
        {
            if (!this.CanInline(hasParent, objectMappingElement))
            {
                return objectMappingElement;
            }

            // Recursion walks down a chain of inlinable wrappers: an optional A whose single child
            // B is not optional yields B.
            return this.GetInlinedObjectMappingElement(hasParent, objectMappingElement.ObjectChildren.First());
        }

        private bool CanInline(bool hasParent, IObjectMappingElement objectMappingElement)
        {
            if (!objectMappingElement.IsOptional)
            {
                return false;
            }

            if (objectMappingElement.ObjectChildren.Count != 1)
            {
                return false;
            }

            // Without a parent, the single child must also have MaxOccurs exactly 1 for inlining
            // to proceed.
            if (!hasParent)
            {
                if (objectMappingElement.ObjectChildren.Any(c => c.MaxOccurs != 1))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
