/*
 * Parsed form of an XML schema: its top-level elements and named types, with lookups by qualified
 * name and a flattening walk. CollectSchemaElements visits each top-level element. It descends
 * into children for structured elements and into the type's group for value elements, then visits
 * any named type not yet reached.
 */
using System.Collections.Generic;
using System.Xml;

namespace Zenranix.Modeler.Integration.XmlSchemas
{
    public class Schema
    {
        public Schema()
        {
            Elements = new List<SchemaElement>();
            Types = new List<SchemaType>();
        }

        public List<SchemaElement> Elements { get; private set; }
        public List<SchemaType> Types { get; private set; }

        /// <summary>
        /// Compares the string form of each qualified name and returns null when nothing matches;
        /// FindType works the same way.
        /// </summary>
        public SchemaElement FindElement(string qname)
        {
            return Elements.Find(e => e.XmlQualifiedName.ToString() == qname);
        }

        public SchemaType FindType(string qname)
        {
            return Types.Find(t => t.XmlQualifiedName.ToString() == qname);
        }

        public IEnumerable<SchemaElement> CollectSchemaElements()
        {
            var schemaElements = new List<SchemaElement>();
            // seenTypes is shared by the whole walk, so each type's group is visited once, which
            // also ends recursion through self-referencing types.
            var seenTypes = new HashSet<SchemaType>();
            foreach (var element in Elements)
            {
                CollectSchemaElements(seenTypes, element, schemaElements);
            }

            foreach (var type in Types)
            {
                CollectSchemaTypes(seenTypes, type, schemaElements);
            }
            return schemaElements;
        }

        private void CollectSchemaTypes(HashSet<SchemaType> seenTypes, SchemaType type, List<SchemaElement> schemaElements)
        {
            if (!seenTypes.Add(type))
            {
                return;
            }

            if (type.Group == null)
            {
                return;
            }

            CollectSchemaElements(seenTypes, type.Group, schemaElements);
        }

        private void CollectSchemaElements(HashSet<SchemaType> seenTypes, SchemaElement element, List<SchemaElement> schemaElements)
        {
            // The element is added before the null check, so the result can hold null entries that
            // callers must skip.
            schemaElements.Add(element);
            if (element != null && element.ElementType == ElementType.Value)
            {
                CollectSchemaTypes(seenTypes, element.Type, schemaElements);
            }
            else if (element != null && element.ElementType != ElementType.Value)
            {
                foreach (SchemaElement childElement in element.Children)
                {
                    CollectSchemaElements(seenTypes, childElement, schemaElements);
                }
            }
        }
    }
}
