/*
 * Produces OData CSDL metadata, as an indented XML string, for the resources of a published Kafka
 * service. Build creates an EDM version 4 model with two string terms, Summary and Description,
 * then adds one entity type and entity set per resource. While doing so it collects enumeration
 * types in a dictionary shared by all attributes. Those enumeration types join the model only
 * after every entity is processed. The model is then written with CsdlWriter, and a write failure
 * surfaces as MetadataCsdlGenerationException. All types, terms and the container live in
 * DefaultNamespace.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Csdl;
using Microsoft.OData.Edm.Validation;
using Microsoft.OData.Edm.Vocabularies;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataBroker.Services {
	public class MetadataBuilder {
		public const string DEFAULT_NAMESPACE = "DefaultNamespace";
		/// <summary>
		/// Supplies the container name and the resources that AddEntities walks.
		/// </summary>
		private readonly PublishedKafkaService service;

		public MetadataBuilder(PublishedKafkaService service) {
			this.service = service;
		}

		/// <summary>
		/// Integer becomes Int64, both Decimal and Float become Decimal, and String or any kind not
		/// listed becomes String.
		/// </summary>
		private static EdmPrimitiveTypeKind GetEdmPrimitiveType(DataTypeKind mxType) {
			switch (mxType) {
				case DataTypeKind.Integer:
					return EdmPrimitiveTypeKind.Int64;
				case DataTypeKind.Decimal:
					return EdmPrimitiveTypeKind.Decimal;
				case DataTypeKind.String:
				default:
					return EdmPrimitiveTypeKind.String;
				case DataTypeKind.DateTime:
					return EdmPrimitiveTypeKind.DateTimeOffset;
				case DataTypeKind.Float:
					return EdmPrimitiveTypeKind.Decimal;
				case DataTypeKind.Binary:
					return EdmPrimitiveTypeKind.Binary;
				case DataTypeKind.Boolean:
					return EdmPrimitiveTypeKind.Boolean;
			}
		}

		/// <summary>
		/// Returns the cached EDM enum for the attribute's enumeration, or builds and caches one,
		/// so each enumeration is defined once however many attributes use it. Members get ordinal
		/// values in the enumeration's value order: values A, B, C yield A=0, B=1, C=2.
		/// </summary>
		private static EdmEnumType ResolveEnumeration(IDictionary<EnumerationIdentifier, EdmEnumType> enumerations, IAttributeType attributeType) {
			EnumerationIdentifier enumerationId = attributeType.GetDataType().EnumerationId;
			if (enumerations.ContainsKey(enumerationId)) return enumerations[enumerationId];
			IEnumeration enumeration = attributeType.GetProject().Resolve(enumerationId);
			var edmEnumType = new EdmEnumType(DEFAULT_NAMESPACE, enumeration.Name);
			long value = 0;
			foreach (var enumerationValue in enumeration.Values) {
				edmEnumType.AddMember(new EdmEnumMember(edmEnumType, enumerationValue.Name, new EdmEnumMemberValue(value)));
				value++;
			}

			enumerations.Add(enumerationId, edmEnumType);
			return edmEnumType;
		}

		public string Build() {
			IDictionary<EnumerationIdentifier, EdmEnumType> enumerations = new Dictionary<EnumerationIdentifier, EdmEnumType>();
			EdmModel edmModel = new EdmModel();
			edmModel.SetEdmxVersion(CsdlConstants.EdmxVersion4);

			EdmTerm summaryTerm = new EdmTerm(DEFAULT_NAMESPACE, "Summary", EdmPrimitiveTypeKind.String);
			edmModel.AddElement(summaryTerm);
			EdmTerm descriptionTerm = new EdmTerm(DEFAULT_NAMESPACE, "Description", EdmPrimitiveTypeKind.String);
			edmModel.AddElement(descriptionTerm);

			// Entities go first because their enumeration attributes fill the dictionary that
			// AddEnumerationDefinitions then writes into the model.
			AddEntities(edmModel, summaryTerm, descriptionTerm, enumerations);

			AddEnumerationDefinitions(edmModel, enumerations);

			return SerializeModel(edmModel);
		}

		private void AddEntities(EdmModel edmModel, IEdmTerm summaryTerm, IEdmTerm descriptionTerm, IDictionary<EnumerationIdentifier, EdmEnumType> enumerations) {
			// One container named after the service holds every entity set.
			EdmEntityContainer container = edmModel.AddEntityContainer(DEFAULT_NAMESPACE, service.ServiceName);

			foreach (PublishedKafkaResource resource in service.Resources) {
				AddEntity(edmModel, summaryTerm, descriptionTerm, enumerations, resource, container);
			}
		}

		private void AddEntity(EdmModel edmModel, IEdmTerm summaryTerm, IEdmTerm descriptionTerm, IDictionary<EnumerationIdentifier, EdmEnumType> enumerations, PublishedKafkaResource resource, EdmEntityContainer container) {
			// Summary and Description annotations are added only when their text is not null or
			// whitespace.
			EdmEntityType edmEntityType = new EdmEntityType(DEFAULT_NAMESPACE, resource.ExposedName);
			if (!string.IsNullOrWhiteSpace(resource.Summary)) {
				AddAnnotation(edmModel, edmEntityType, summaryTerm, resource.Summary);
			}
			if (!string.IsNullOrWhiteSpace(resource.Description)) {
				AddAnnotation(edmModel, edmEntityType, descriptionTerm, resource.Description);
			}

			// The key property is added before the resource attributes, so it is the first
			// declared property.
			AddIdPropertyToEntity(edmEntityType);
			AddAttributes(edmModel, summaryTerm, descriptionTerm, enumerations, resource, edmEntityType);

			// The entity set is named by passing the exposed name through Pluralize, while the
			// type keeps the exposed name unchanged.
			container.AddEntitySet(resource.ExposedName.Pluralize(), edmEntityType);

			edmModel.AddElement(edmEntityType);
		}

		private void AddAttributes(EdmModel edmModel, IEdmTerm summaryTerm, IEdmTerm descriptionTerm, IDictionary<EnumerationIdentifier, EdmEnumType> enumerations, PublishedKafkaResource resource, EdmStructuredType edmEntityType) {
			foreach (PublishedKafkaResourceAttribute resourceAttribute in resource.Attributes) {
				// Enumeration-typed attributes become enum-typed properties through the shared
				// cache. All others become primitive properties, nullable when the data type
				// CanBeEmpty.
				EdmStructuralProperty property = resourceAttribute.Attribute.Type.GetDataType().IsEnumeration ? 
					AddEnumerationAttribute(enumerations, edmEntityType, resourceAttribute) : 
					AddRegularAttribute(edmEntityType, resourceAttribute);

				//Add summary to properties
				if (!string.IsNullOrWhiteSpace(resourceAttribute.Summary)) {
					AddAnnotation(edmModel, property, summaryTerm, resourceAttribute.Summary);
				}

				//Add description to properties
				if (!string.IsNullOrWhiteSpace(resourceAttribute.Description)) {
					AddAnnotation(edmModel, property, descriptionTerm, resourceAttribute.Description);
				}
			}
		}

		private EdmStructuralProperty AddRegularAttribute(EdmStructuredType edmEntityType, PublishedKafkaResourceAttribute resourceAttribute) {
			DataType type = resourceAttribute.Attribute.Type.GetDataType();
			return edmEntityType.AddStructuralProperty(resourceAttribute.ExposedName, GetEdmPrimitiveType(type.Kind), type.CanBeEmpty);
		}

		private static EdmStructuralProperty AddEnumerationAttribute(IDictionary<EnumerationIdentifier, EdmEnumType> enumerations, EdmStructuredType edmEntityType, PublishedKafkaResourceAttribute resourceAttribute) {
			IAttributeType attributeType = resourceAttribute.Attribute.Type;
			EdmEnumType edmEnumType = ResolveEnumeration(enumerations, attributeType);
			var edmPropertyType = new EdmEnumTypeReference(edmEnumType, attributeType.GetDataType().CanBeEmpty);
			
			return edmEntityType.AddStructuralProperty(resourceAttribute.ExposedName, edmPropertyType);
		}

		/// <summary>
		/// Every entity type gets a non-nullable Int64 property named ID as its single key.
		/// </summary>
		private static void AddIdPropertyToEntity(EdmEntityType edmEntityType) {
			//all entities need an ID member
			var idProperty = edmEntityType.AddStructuralProperty("ID", EdmPrimitiveTypeKind.Int64, false);
			edmEntityType.AddKeys(idProperty);
		}

		private static void AddEnumerationDefinitions(EdmModel edmModel, IDictionary<EnumerationIdentifier, EdmEnumType> enumerations) {
			foreach (KeyValuePair<EnumerationIdentifier, EdmEnumType> pair in enumerations) {
				edmModel.AddElement(pair.Value);
			}
		}

		private static void AddAnnotation(EdmModel edmModel, IEdmVocabularyAnnotatable annotatable, IEdmTerm term, string value) {
			var annotation = new EdmVocabularyAnnotation(annotatable, term, new EdmStringConstant(value));
			// Inline location writes the annotation inside the annotated element in the CSDL,
			// rather than in a separate Annotations block.
			annotation.SetSerializationLocation(edmModel, EdmVocabularyAnnotationSerializationLocation.Inline);
			edmModel.AddVocabularyAnnotation(annotation);
		}

		private static string SerializeModel(EdmModel edmModel) {
			using (var stringWriter = new Utf8StringWriter()) {
				// Taking Encoding from the string writer keeps the encoding named in the XML
				// declaration equal to the writer's own.
				XmlWriterSettings xmlWriterSettings = new XmlWriterSettings() {
					Indent = true,
					IndentChars = "  ",
					Encoding = stringWriter.Encoding
				};

				using (XmlWriter writer = XmlWriter.Create(stringWriter, xmlWriterSettings)) {
					IEnumerable<EdmError> errors;
					// On failure the EDM errors are wrapped in MetadataCsdlGenerationException
					// instead of returning partial output.
					if (!CsdlWriter.TryWriteCsdl(edmModel, writer, CsdlTarget.OData, out errors)) {
						throw new MetadataCsdlGenerationException(edmModel, errors);
					}

					// Flush pushes buffered XML into the string writer. This is needed because the
					// string is read while the XmlWriter is still open.
					writer.ThrowIfNull().Flush();

					return stringWriter.ToString();
				}
			}
		}
	}
}
