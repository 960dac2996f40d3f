/*
 * Reads OData metadata through an injected reader and then enriches it with documentation from
 * CSDL vocabulary annotations. The same content is parsed a second time with Microsoft.OData.Edm,
 * resolving referenced documents from the given MetadataReference list. Summary and Description
 * annotations whose term namespace is DefaultNamespace are copied onto the matching entities and
 * entity attributes as ElementDocumentation. Entities are found by name and attributes by
 * RemoteName, and the object built by the injected reader is changed in place and returned.
 */
namespace Zenranix.Modeler.DataBroker.Utils
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Collections.Generic;
    using System.Xml;

    using Zenranix.Modeler.Integration;
    using Zenranix.Modeler.Integration.DataContract.Schema;
    using Zenranix.Modeler.Utility;
    using Microsoft.OData.Edm;
    using Microsoft.OData.Edm.Csdl;
    using Microsoft.OData.Edm.Vocabularies;

    [Service]
    public partial class IntegrationDataBrokerODataMetadataReader : IDataBrokerODataMetadataReader
    {
        /// <summary>
        /// Produces the ODataMetadata that Read returns; this class only adds documentation to it.
        /// </summary>
        private readonly IODataMetadataReader oDataMetadataReader;

        public IntegrationDataBrokerODataMetadataReader(IODataMetadataReader oDataMetadataReader)
        {
            this.oDataMetadataReader = oDataMetadataReader;
        }


        public ODataMetadata Read(string content, IList<MetadataReference> metadataReferences)
        {
            // The injected reader builds the result first; the same content is then parsed again
            // by ReadCsdl only to obtain its vocabulary annotations.
            var oDataMetadata = oDataMetadataReader.Read(content, metadataReferences);
            var modelWithAnnotations = ReadCsdl(content, metadataReferences);
            AddAnnotations(oDataMetadata, modelWithAnnotations);
            return oDataMetadata;
        }

        private static IEdmModel ReadCsdl(string content, IList<MetadataReference> metadataReferences)
        {
            // For each referenced URI the callback picks the first MetadataReference whose Uri
            // string parses to an equal Uri and reads its Metadata; First throws
            // InvalidOperationException when none match, and new Uri throws on an unparsable
            // string.
            return CsdlReader.Parse(
                    XmlReader.Create(new StringReader(content)),
                    referencedUri =>
                        XmlReader.Create(
                            new StringReader(metadataReferences.First(mr => referencedUri.Equals(new Uri(mr.Uri))).Metadata)));
        }
        private static void AddAnnotations(ODataMetadata oDataMetadata, IEdmModel modelWithAnnotations)
        {
            foreach (var modelAnnotation in modelWithAnnotations.VocabularyAnnotations)
            {
                // Only terms in the DefaultNamespace namespace are copied; annotations from other
                // vocabularies are skipped.
                if (modelAnnotation.Term.Namespace != "DefaultNamespace") continue;

                // Structural properties and entity types are handled; any other target, such as a
                // navigation property or entity set, is ignored.
                switch (modelAnnotation.Target)
                {
                    case IEdmStructuralProperty edmProperty:
                        AddAnnotationToAttribute(oDataMetadata, edmProperty, modelAnnotation);
                        break;
                    case IEdmEntityType entity:
                        AddAnnotationToEntity(oDataMetadata, entity, modelAnnotation);
                        break;
                }
            }
        }

        

        private static void AddAnnotationToEntity(
            ODataMetadata oDataMetadata,
            IEdmNamedElement entityType,
            IEdmVocabularyAnnotation annotation)
        {
            // Matched by simple name only; the first entity with that name is used, and no match
            // leaves the metadata unchanged.
            var entity = oDataMetadata.Schema.Entities.FirstOrDefault(e => e.Name == entityType.Name);
            
            if (entity == null) return;

            // Description keeps the existing summary and Summary keeps the existing description,
            // so annotation order doesn't matter: summary S and description D give (S, D) either
            // way. Other term names are ignored.
            switch (annotation.Term.Name)
            {
                case "Description":
                    entity.Documentation = CreateDocumentationObject(
                        entity.Documentation?.Summary,
                        annotation);
                    break;
                case "Summary":
                    entity.Documentation = CreateDocumentationObject(
                        annotation,
                        entity.Documentation?.Description);
                    break;
                default:
                    return;
            }
        }

        private static void AddAnnotationToAttribute(
            ODataMetadata oDataMetadata,
            IEdmProperty edmProperty,
            IEdmVocabularyAnnotation annotation)
        {
            // Only properties declared on entity types are handled; annotations on properties
            // of complex types are skipped.
            var parentEntity = edmProperty.DeclaringType as IEdmEntityType;
            if (parentEntity == null) return;
            // The attribute is looked up by RemoteName within the entity of the same name; a
            // missing entity or attribute makes the chain null and nothing changes.
            var attr = oDataMetadata.Schema.Entities
                .FirstOrDefault(e => e.Name == parentEntity.Name)
                ?.Attributes.FirstOrDefault(a => a.RemoteName == edmProperty.Name);

            if (attr == null) return;

            // Same merge rule as for entities, applied to the attribute's documentation.
            switch (annotation.Term.Name)
            {
                case "Description":
                    attr.Documentation = CreateDocumentationObject(
                        attr.Documentation?.Summary,
                        annotation);
                    break;
                case "Summary":
                    attr.Documentation = CreateDocumentationObject(
                        annotation,
                        attr.Documentation?.Description);
                    break;
                default:
                    return;
            }
        }
        /// <summary>
        /// A Description annotation with the summary already known; a missing summary is empty.
        /// </summary>
        private static ElementDocumentation CreateDocumentationObject(string summary, IEdmVocabularyAnnotation descriptionAnnotation)
        {
            // A non-string annotation value makes the cast null, which GetExpressionValue turns
            // into an empty description.
            return new ElementDocumentation(summary ?? "", GetExpressionValue(descriptionAnnotation.Value as IEdmStringValue));
        }

        /// <summary>
        /// A Summary annotation with the description already known; a missing description is empty.
        /// </summary>
        private static ElementDocumentation CreateDocumentationObject(IEdmVocabularyAnnotation summaryAnnotation, string description)
        {
            return new ElementDocumentation(GetExpressionValue(summaryAnnotation.Value as IEdmStringValue), description ?? "");
        }

        /// <summary>
        /// Empty string for a null expression or a null value, so the documentation built here
        /// never holds null text.
        /// </summary>
        private static string GetExpressionValue(IEdmStringValue expression)
        {
            return expression?.Value ?? "";
        }
    }
}
