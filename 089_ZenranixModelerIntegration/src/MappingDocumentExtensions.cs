/*
 * Works out which kind of schema source a mapping document uses from whichever source identifier
 * is set. It checks in a fixed order, JSON structure, web service, XML schema, message definition,
 * then generic mapping source, and returns the first one found. It returns null for a null
 * document or when no source is set.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public static class MappingDocumentExtensions
    {
        public static SchemaSourceType? GetSchemaSourceType(this IMappingDocument mappingDocument)
        {
            if (((mappingDocument != null) ? mappingDocument.JsonStructureId : null) != null)
            {
                return new SchemaSourceType?(SchemaSourceType.JsonStructure);
            }
            if (((mappingDocument != null) ? mappingDocument.ImportedWebServiceId : null) != null)
            {
                return new SchemaSourceType?(SchemaSourceType.WebServiceOperation);
            }
            if (((mappingDocument != null) ? mappingDocument.XmlSchemaId : null) != null)
            {
                return new SchemaSourceType?(SchemaSourceType.XmlSchema);
            }
            if (((mappingDocument != null) ? mappingDocument.MessageDefinitionId : null) != null)
            {
                return new SchemaSourceType?(SchemaSourceType.MessageDefinition);
            }
            if (((mappingDocument != null) ? mappingDocument.MappingSourceReference?.MappingSourceId : null) != null)
            {
                return new SchemaSourceType?(SchemaSourceType.GenericMappingSource);
            }
            return null;
        }
    }
}
