using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public static class MappingDocumentExtensions
    {
        /// <summary>
        /// Returns null for a null document or one with no source. When several sources are set,
        /// the order here decides: JSON structure, then web service, XML schema, message
        /// definition, generic source; this differs from the order HasValidSource uses.
        /// </summary>
        public static SchemaSourceType? GetSchemaSourceType(this IMappingDocument mappingDocument)
        {
            if ((Identifier)((mappingDocument != null) ? mappingDocument.JsonStructureId : null) != (Identifier)null)
            {
                return new SchemaSourceType?(SchemaSourceType.JsonStructure);
            }
            if ((Identifier)((mappingDocument != null) ? mappingDocument.ImportedWebServiceId : null) != (Identifier)null)
            {
                return new SchemaSourceType?(SchemaSourceType.WebServiceOperation);
            }
            if ((Identifier)((mappingDocument != null) ? mappingDocument.XmlSchemaId : null) != (Identifier)null)
            {
                return new SchemaSourceType?(SchemaSourceType.XmlSchema);
            }
            if ((Identifier)((mappingDocument != null) ? mappingDocument.MessageDefinitionId : null) != (Identifier)null)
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
