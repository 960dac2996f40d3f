/*
 * Holds a schema's top-level elements and named types, finds them by qualified name, and flattens
 * everything reachable from them into one list. CollectSchemaElements walks each top-level element
 * first and then each type. A value element leads on to its type's content element, and any other
 * element leads on to its children. One set of visited types is shared by the whole walk, so each
 * type is expanded once even when types refer to themselves or to each other. Elements are not
 * tracked, so an element object reached along two routes is added once per route.
 */
namespace Zenranix.Modeler.Integration
{
    using System.Collections.Generic;
    using System.Linq;

    public class Schema
    {
        public Schema()
        {
            this.SchemaElements = new List<ISchemaElement>();
            this.SchemaTypes = new List<ISchemaType>();
        }

        public string TargetNamespace { get; set; }

        public List<ISchemaElement> SchemaElements { get; }

        public List<ISchemaType> SchemaTypes { get; }

        public ISchemaElement FindElement(string qname)
        {
            // Exact string comparison against each element's qualified name; the first match wins,
            // and null is returned when nothing matches.
            return this.SchemaElements.FirstOrDefault(e => e.XmlQualifiedName.ToString() == qname);
        }

        public ISchemaType FindType(string qname)
        {
            return this.SchemaTypes.FirstOrDefault(t => t.XmlQualifiedName.ToString() == qname);
        }

        public IEnumerable<ISchemaElement> CollectSchemaElements()
        {
            var schemaElements = new List<ISchemaElement>();
            // Shared by both loops, so a type already expanded from an element is skipped when the
            // second loop reaches it.
            var seenTypes = new HashSet<ISchemaType>();
            foreach (var element in this.SchemaElements)
            {
                this.CollectSchemaElements(seenTypes, element, schemaElements);
            }

            foreach (var type in this.SchemaTypes)
            {
                this.CollectSchemaTypes(seenTypes, type, schemaElements);
            }

            return schemaElements;
        }

        private void CollectSchemaTypes(HashSet<ISchemaType> seenTypes, ISchemaType schemaType, IList<ISchemaElement> schemaElements)
        {
            // HashSet.Add returns false for a type already in the set, which is what stops
            // recursion on self-referencing types.
            if (schemaType is null || !seenTypes.Add(schemaType))
            {
                return;
            }

            if (schemaType.SchemaElement is null)
            {
                return;
            }

            this.CollectSchemaElements(seenTypes, schemaType.SchemaElement, schemaElements);
        }

        private void CollectSchemaElements(HashSet<ISchemaType> seenTypes, ISchemaElement schemaElement, IList<ISchemaElement> schemaElements)
        {
            // The element is added before its descendants, so the list comes out in pre-order.
            schemaElements.Add(schemaElement);
            if (schemaElement is not null && schemaElement.ElementType == ElementType.Value)
            {
                this.CollectSchemaTypes(seenTypes, schemaElement.SchemaType, schemaElements);
            }
            else if (schemaElement is not null && schemaElement.ElementType != ElementType.Value)
            {
                foreach (var childSchemaElement in schemaElement.Children)
                {
                    this.CollectSchemaElements(seenTypes, childSchemaElement, schemaElements);
                }
            }
        }
    }
}
