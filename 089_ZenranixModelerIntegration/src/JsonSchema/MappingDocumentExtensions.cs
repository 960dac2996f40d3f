/*
 * Produces a mapping document's JSON schema by taking the full schema of its message definition
 * and pruning it to what the mapping selects. Filter walks the schema and the mapping tree
 * together: objects keep only properties that have a mapping child with the same exposed name,
 * arrays are filtered through their first item schema, and other types stay as they are.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Integration.JsonSchema;

namespace Zenranix.Modeler.Integration.JsonSchema
{
    public static class MappingDocumentExtensions
    {
        public static JSchema? GenerateJSchema(this MappingDocument mappingDocument, JsonSchemaVersion version)
        {
            var schema = mappingDocument.MessageDefinition?.JSchema(version);
            if (schema == null)
            {
                return null;
            }

            // Only the first child serves as the root mapping element; with no children, every
            // top-level property of an object schema is removed.
            IMappingElement? root = mappingDocument.Children.FirstOrDefault();
            Filter(schema, root);
            return schema;
        }

        private static void Filter(JSchema schema, IMappingElement? mappingElement)
        {
            switch (schema.Type)
            {
                case JSchemaType.Object:
                    FilterObject(schema, mappingElement);
                    break;
                case JSchemaType.Array:
                    FilterArray(schema, mappingElement);
                    break;
            }
        }

        private static void FilterObject(JSchema schema, IMappingElement? mappingElement)
        {
            IObjectMappingElement? objectElement = mappingElement as IObjectMappingElement;
            // The keys are copied first because properties are removed during the loop.
            List<string> propertyKeys = new List<string>(schema.Properties.Keys);
            foreach (string propertyName in propertyKeys)
            {
                IMappingElement? propertyMappingElement = objectElement?.Children.FirstOrDefault(child => child.ExposedName == propertyName);
                if (propertyMappingElement == null)
                {
                    schema.Properties.Remove(propertyName);
                }
                else
                {
                    Filter(schema.Properties[propertyName], propertyMappingElement);
                }
            }
        }
        private static void FilterArray(JSchema schema, IMappingElement? mappingElement) 
        {
            // The array and its item share one mapping element; the item has no separate element
            // of its own.
            FilterObject(schema.Items.First(), mappingElement);
        }
    }
}
