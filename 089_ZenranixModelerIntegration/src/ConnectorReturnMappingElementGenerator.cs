/*
 * Turns the response body element tree of a web service operation into import mapping elements.
 * Object elements that match an entity in the container module's domain model (looked up by
 * qualified name) become object mapping elements. Their value and object children are converted
 * recursively. Objects without a matching entity are skipped by descending into their first child,
 * and value elements only become mappings inside an object mapping element.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration {
    public class ConnectorReturnMappingElementGenerator {
        /// <summary>
        /// Returns null for a null element, for element types other than object and value, and when
        /// unwrapping reaches an element with no children.
        /// </summary>
        public IMappingElement CreateMappingElement(IMappingElementContainer container, IElement element) {
            if (element == null) {
                return null;
            }
            switch (element.ElementType) {
                case ElementType.Object:
                    if (EntityUtil.FindEntity(container.GetModule().DomainModel, element.QualifiedName, true) != null) {
                        return this.CreateObjectMappingElement(container, element);
                    }
                    // Unwrapping example: a Response object with no matching entity whose first
                    // child is Order, which does match, yields the Order mapping. Any siblings
                    // after the first child are ignored.
                    IElement firstChild = element.CachedChildren.FirstOrDefault();
                    return this.CreateMappingElement(container, firstChild);
                case ElementType.Value:
                    return this.CreateValueMappingElement(container, element);
                default:
                    return null;
            }
        }

        private IMappingElement CreateObjectMappingElement(IMappingElementContainer container, IElement element) {
            if (element == null || !element.IsObjectType) {
                return null;
            }
            ImportObjectMappingElement importObjectMappingElement = MappingElementFactory.Create<ImportObjectMappingElement>(container, element);
            // Children that convert to null are silently left out rather than failing here.
            foreach (IElement element2 in element.CachedChildren) {
                IMappingElement mappingElement = null;
                if (element2.IsValueType) {
                    mappingElement = this.CreateValueMappingElement(importObjectMappingElement, element2);
                }
                if (element2.IsObjectType) {
                    // Object children go through the public entry point, so wrapper objects inside
                    // an entity are unwrapped too.
                    mappingElement = this.CreateMappingElement(importObjectMappingElement, element2);
                }
                if (mappingElement != null) {
                    importObjectMappingElement.AddChild(mappingElement);
                }
            }
            return importObjectMappingElement;
        }

        private IMappingElement CreateValueMappingElement(IMappingElementContainer container, IElement element) {
            if (element == null || !element.IsValueType) {
                return null;
            }
            // A value needs an owning object mapping element to attach to.
            IObjectMappingElement objectMappingElement = container as IObjectMappingElement;
            if (objectMappingElement == null) {
                return null;
            }
            return MappingElementFactory.Create<ImportValueMappingElement>(objectMappingElement, element);
        }
    }
}
