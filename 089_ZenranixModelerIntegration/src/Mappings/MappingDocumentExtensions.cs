/*
 * Works out which kind of schema a mapping document is based on by checking its source ids in a
 * fixed order. The first non-null id decides, so a document with both a JSON structure id and an
 * XML schema id reports JsonStructure.
 */
namespace Zenranix.Modeler.Integration.Mappings
{
    public static class MappingDocumentExtensions
    {
        /// <summary>
        /// Returns null both for a null document, because every check uses ?., and for a document
        /// with no source id set.
        /// </summary>
        public static SchemaSourceType? GetSchemaSourceType(this IMappingDocument mappingDocument)
        {
            if (mappingDocument?.JsonStructureId != null)
                return SchemaSourceType.JsonStructure;
            if (mappingDocument?.ImportedWebServiceId != null)
                return SchemaSourceType.WebServiceOperation;
            if (mappingDocument?.XmlSchemaId != null)
                return SchemaSourceType.XmlSchema;
            if (mappingDocument?.MessageDefinitionId != null)
                return SchemaSourceType.MessageDefinition;
            return null;
        }        
    }
}
