/*
 * Reads OData metadata text and turns it into the platform's data contract schema.
 * ODataContractParser is the entry point: GetReferences lists the reference URIs a document
 * declares. RestructureReferences and Parse read the text with the V3 reader first and fall back
 * to the V4 reader when V3 throws ParseException. The extension classes map the parsed EDMX model
 * onto schema objects: entities, attributes, actions, parameters and enumerations. Each schema
 * object gets a PlatformSupport built from the reasons it cannot be used. While one entity's
 * attributes are built, they share a set of display names, so every attribute name stays unique
 * within that entity.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.DataContract.Parsers.OData;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Csdl;
using Microsoft.OData.Edm.Validation;
using Microsoft.OData.Edm.Vocabularies;
using Action = Zenranix.Modeler.Integration.DataContract.Schema.Action;
using Attribute = Zenranix.Modeler.Integration.DataContract.Schema.Attribute;

namespace Zenranix.Modeler.Integration.DataContract.Parsers {
	// inside the namespace, so that these OData types come before the like-named ones of Zenranix.Modeler.Integration
	using Zenranix.Modeler.Integration.DataContract.Parsers.OData;

	[Service]
	public class ODataContractParser : IDataContractParser {
	    /// <summary>
	    /// Parses the text with the Microsoft OData CSDL reader and returns the URIs of the
	    /// references the document declares. It throws ParseException when the reader reports
	    /// errors. Null metadata makes StringReader throw ArgumentNullException, which is caught,
	    /// so the caller gets an empty list.
	    /// </summary>
	    public IReadOnlyList<Uri> GetReferences(string metadata)
	    {
	        try
	        {
	            // Unknown attributes and elements are skipped rather than reported, so vendor
	            // extensions do not make the parse fail.
	            var settings = new CsdlReaderSettings { IgnoreUnexpectedAttributesAndElements = true };

	            using (var stringReader = new StringReader(metadata))
	            using (var xmlReader = XmlReader.Create(stringReader))
	            {
	                IEdmModel model;
	                IEnumerable<EdmError> edmErrors;
	                // No referenced models are supplied, so the URIs come only from the reference
	                // declarations in this document.
	                if (CsdlReader.TryParse(xmlReader, Enumerable.Empty<IEdmModel>(), settings, out model, out edmErrors))
	                {
	                    return model.GetEdmReferences().Select(reference => reference.Uri).ToList().AsReadOnly();
	                }

	                // Every reader error message goes into the exception, one per line; for
	                // example, three errors give a three-line message.
	                throw new ParseException(string.Join(Environment.NewLine, edmErrors.Select(err => err.ErrorMessage).ToArray()));
	            }
	        }
	        catch (ArgumentNullException)
	        {
	            return new List<Uri>();
	        }
	    }

	    /// <summary>
	    /// Parses the main metadata and each unstructured reference into a ContractWithNamespaces.
	    /// If the main contract has no namespace references, nothing is returned and the references
	    /// are never parsed. Otherwise the main contract restructures the parsed references.
	    /// </summary>
	    public IEnumerable<IMetadataReference> RestructureReferences(string metadata, IEnumerable<string> unstructuredReferences) {
            // Every document here is parsed without any references of its own, so the V4 fallback
            // receives an empty list.
            Func<string, ContractWithNamespaces> create = (c) => new ContractWithNamespaces(c, ParseOData(c, new List<IMetadataReference>()));

            var contract = create(metadata);
            if (!contract.HasNamespaceReferences) {
	            return Enumerable.Empty<IMetadataReference>();
	        }

            // ToList parses all references before restructuring, so a parse failure in any one of
            // them surfaces from this call.
            return contract.RestructureReferences(unstructuredReferences.Select(create).ToList());
        }

		/// <summary>
		/// Parses an XML string into a DataContractParseResult.
		/// </summary>
		/// <param name="metadataReference"> The metadata reference holding the XML string.</param>
	    /// <param name="enableNonCountableEntities"> A boolean to decide whether non-countable entities should also be parsed</param>
		/// <returns> The result of the metadata being parsed. </returns>
	    public DataContractParseResult Parse(IMetadataReference metadataReference, bool enableNonCountableEntities) {
            // Unlike RestructureReferences, this passes the reference's own References, so the V4
            // fallback can resolve them.
            var edmx = ParseOData(metadataReference.Content, metadataReference.References);
            // The model's OData version is cast straight to DataContractType, so this relies on
            // the numeric values of the two types matching.
            return new DataContractParseResult(EdmxToSchemaConverter.Convert(edmx, enableNonCountableEntities), (DataContractType) edmx.ODataVersion);
        }

	    /// <summary>
	    /// Only a ParseException from the V3 reader triggers the V4 attempt; any other exception
	    /// from V3, and every exception from V4, reaches the caller. The references are used only
	    /// by the V4 reader.
	    /// </summary>
	    private static IEdmxModel ParseOData(string content, IReadOnlyCollection<IMetadataReference> metadataReferences) {
            try {
                return ODataMetadataReaderV3.Read(content);
            }
            catch (ParseException) {
                return ODataMetadataReaderV4.Read(content, metadataReferences);
            }
        }
	}
	
	/// <summary>
	/// Carries reader error text. ODataContractParser throws it when CSDL parsing fails, and
	/// ParseOData relies on it to choose the V4 reader.
	/// </summary>
	[Serializable]
	public class ParseException : Exception
    {
        public ParseException(string message) : 
            base(message)
		{
		}
	}
}

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData
{
	public static class EdmCapabilitiesExtensions
	{
		/// <summary>
		/// Returns the value of the first annotation on the entity container whose term's full
		/// (namespace-qualified) name equals term. It returns null when the model has no entity
		/// container or no annotation matches.
		/// </summary>
		public static IEdmExpression GetCapabilityAnnotationExpression(this IEdmModel model, string term)
		{
			var container = model.EntityContainer;
            var annotation = container?.VocabularyAnnotations(model).FirstOrDefault(v => v.Term.FullName() == term);

			return annotation?.Value;
		}
	}

    public static class EdmEntitySetExtensions
    {
        /// <summary>
        /// Takes the first annotation with the given term on the entity set. It returns its value
        /// only when that value is a record expression, and null otherwise.
        /// </summary>
        public static IEdmRecordExpression GetVocabularyAnnotationRecord(this IEdmEntitySet entitySet, IEdmModel model, string vocabularyTerm)
        {
            var vocabularyAnnotations = model.FindVocabularyAnnotations<IEdmVocabularyAnnotation>(entitySet, vocabularyTerm).FirstOrDefault();

            return vocabularyAnnotations?.Value as IEdmRecordExpression;
        }
    }

    internal static class EdmxActionImportExtensions
    {
        /// <summary>
        /// Builds an Action from an action import, keeping its parameters even when some are
        /// unsupported. However many parameters are unsupported, only one parameter reason is
        /// recorded.
        /// </summary>
        internal static IAction ToAction(this IEdmxActionImport actionImport, ISchema schema)
        {
            var parameters = actionImport.Parameters.Select(p => p.ToParameter(schema)).ToList();
            var unsupportedReasons = new List<Reason>();

            if (parameters.Any(p => !p.PlatformSupport.IsSupported))
            {
                unsupportedReasons.Add(Reason.ActionNotSupportedBecauseOfParameter);
            }

            // A missing return type stays null, meaning the action returns nothing.
            var returnType = actionImport.ReturnType?.ToReturnType(schema);
            // The comparison with false makes a null return type count as supported.
            if (returnType?.PlatformSupport.IsSupported == false)
            {
                unsupportedReasons.Add(Reason.ActionNotSupportedBecauseOfReturnType);
            }

            var action = new Action
            {
                Name = actionImport.Name,
                ReturnType = returnType,
                Documentation = actionImport.Documentation,
                PlatformSupport = PlatformSupport.Create(unsupportedReasons)
            };

            parameters.ForEach(action.Parameters.Add);

            return action;

        }
    }

    internal static class EdmxEntityTypeExtensions
    {
        /// <summary>
        /// Yields one entity per entity set whose element type equals this type. A type that no set
        /// uses still becomes a single entity with no set. The per-set result is a lazy Select, so
        /// each enumeration builds new entity objects.
        /// </summary>
        public static IEnumerable<IEntity> ToEntities(this IEdmxEntityType entityType, IEnumerable<IEdmxEntitySet> entitySets, bool enableNonCountableEntities)
        {
            var relatedSets = entitySets.Where(es => es.ElementType.Equals(entityType)).ToList();
            if (relatedSets.Count == 0)
            {

                return new List<IEntity>
                {
                    ToEntity(entityType, Option.None, enableNonCountableEntities)
                };
            }

            return relatedSets.Select(entitySet => ToEntity(entityType, Option.Some(entitySet), enableNonCountableEntities));
        }

        /// <summary>
        /// Builds one entity for the type, optionally bound to an entity set. All its capability
        /// flags come from that set; without a set, every flag is false. A single name set is
        /// shared by all properties and the stream attribute, so their display names stay distinct.
        /// </summary>
        private static IEntity ToEntity(this IEdmxEntityType entityType, Option<IEdmxEntitySet> maybeEntitySet, bool enableNonCountableEntities)
        {
            var properties = new List<IAttribute>();
            var existingDisplayNames = new HashSet<string>();

            properties.AddRange(entityType.Properties
                .SelectMany(p => p.CreateAttributes(maybeEntitySet, existingDisplayNames))
                .Where(p => p != null));

            // Media-entity types get a synthetic binary "Contents" attribute. Because it is added
            // after the declared properties, it receives a unique variant of the name if a
            // property is already called Contents.
            if (entityType.HasStream)
            {
                properties.Add(new Attribute
                {
                    DisplayName = NameUtil.UniqueName("Contents", existingDisplayNames),
                    RemoteName = "Contents",
                    OriginalType = string.Empty,
                    ZenranixType = default(BinaryZenranixType),
                    PlatformSupport = PlatformSupport.Supported(),
                    Updatable = false,
                    Creatable = false,
                    Filterable = false,
                    Sortable = false,
                    RepresentsStream = true
                });
            }

            var ks = entityType.KeyNames().ToList();
            var entity = new Entity
            {
                Name = entityType.Name,
                Namespace = entityType.Namespace,
                EntitySet = maybeEntitySet.Select(es=>es.Name),
                QualifiedName = entityType.FullName,
                Documentation = entityType.Documentation,
                Countable = maybeEntitySet.Fold(es => es.IsCountable, () => false),
                Streamable = entityType.HasStream,
                Readable = maybeEntitySet.Fold(es => es.IsCountable || enableNonCountableEntities, () => false),
                Creatable = maybeEntitySet.Fold(es => es.IsInsertable, () => false),
                Updatable = maybeEntitySet.Fold(es => es.IsUpdatable, () => false),
                Deletable = maybeEntitySet.Fold(es => es.IsDeletable, () => false),
                TopSupported = maybeEntitySet.Fold(es => es.IsTopSupported, () => false),
                SkipSupported = maybeEntitySet.Fold(es => es.IsSkipSupported, () => false),
                PlatformSupport = entityType.IsSupported(maybeEntitySet)
            };

            foreach (var key in ks)
            {
                entity.Key.Add(key);
            }

            foreach (var prop in properties)
            {
                entity.Attributes.Add(prop);
            }

            return entity;
        }

        /// <summary>
        /// Collects every reason the type cannot be used. A missing key matters only when the type
        /// is bound to an entity set. Each key property is then checked on its own, and a single
        /// key can add both a nullable reason and a type reason.
        /// </summary>
        public static PlatformSupport IsSupported(this IEdmxEntityType entityType, Option<IEdmxEntitySet> maybeEntitySet)
        {
            var unsupportedReasons = new List<Reason>();

            var keysDefinedOn = entityType.Key.ToList();

            if (maybeEntitySet.HasValue && keysDefinedOn.Count == 0)
            {
                unsupportedReasons.Add(Reason.NoKey);
            }

            foreach (var key in keysDefinedOn)
            {
                if (key.Type.IsNullable)
                {
                    unsupportedReasons.Add(Reason.NullableKey(key.Name));
                }

                // A null result means the key's type has no platform mapping. A mapped type can
                // still be disallowed in keys; for example, a type whose IsSupportedInKey is false
                // gets UnsupportedKeyType with its name.
                var zenranixType = key.Type.ToPrimitiveZenranixType();

                if (zenranixType == null)
                {
                    unsupportedReasons.Add(Reason.ZenranixUnsupportedKeyType(key.Name));
                }
                else if (!zenranixType.IsSupportedInKey)
                {
                    unsupportedReasons.Add(Reason.UnsupportedKeyType(key.Name, zenranixType.Name));
                }
            }

            return PlatformSupport.Create(unsupportedReasons);
        }

        private static IEnumerable<string> KeyNames(this IEdmxEntityType entityType)
        {
            return entityType.Key.Select(x => x.Name);
        }
    }

    internal static class EdmxEnumTypeExtensions
    {
        /// <summary>
        /// Copies the member names in the order the enum type lists them; their underlying numeric
        /// values are not kept.
        /// </summary>
        public static IEnumeration ToSchemaEnumeration(this IEdmxEnumType enumType)
        {
            var enu = new Enumeration {
                Name = enumType.Name,
                FullName = enumType.FullName
            };

            foreach (var item in enumType.MemberNames)
            {
                enu.Values.Add(item);
            }

            return enu;
        }
    }

    internal static class EdmxModelExtensions
    {
        /// <summary>
        /// These three helpers flatten the matching items of all entity containers into one
        /// sequence, in container order.
        /// </summary>
        public static IEnumerable<IEdmxEntitySet> EntitySets(this IEdmxModel model)
        {
            return model.EntityContainers.SelectMany(container => container.EntitySets);
        }

        public static IEnumerable<IEdmxActionImport> ActionImports(this IEdmxModel model)
        {
            return model.EntityContainers.SelectMany(container => container.ActionImports);
        }

        public static IEnumerable<IEdmxEnumType> EnumTypes(this IEdmxModel model)
        {
            return model.EntityContainers.SelectMany(container => container.EnumTypes);
        }
    }

    internal static class EdmxNavigationPropertyExtensions
    {
        /// <summary>
        /// Each helper combines this side's multiplicity with whether the target type is a
        /// collection. Many plus a collection is many-to-many, and Many plus a single item is
        /// many-to-one. One or ZeroOrOne plus a single item is one-to-one. One plus a collection
        /// matches none of the three.
        /// </summary>
        public static bool IsManyToMany(this IEdmxNavigationProperty navigationProperty)
        {
            return navigationProperty.MultiplicityOfThisSide == EdmxMultiplicity.Many && navigationProperty.Type.IsCollection;
        }

        public static bool IsOneToOne(this IEdmxNavigationProperty navigationProperty)
        {
            return (navigationProperty.MultiplicityOfThisSide == EdmxMultiplicity.One || navigationProperty.MultiplicityOfThisSide == EdmxMultiplicity.ZeroOrOne) && !navigationProperty.Type.IsCollection;
        }

        public static bool IsManyToOne(this IEdmxNavigationProperty navigationProperty)
        {
            return navigationProperty.MultiplicityOfThisSide == EdmxMultiplicity.Many && !navigationProperty.Type.IsCollection;
        }
    }

    internal static class EdmxOperationParameterExtensions
    {
        /// <summary>
        /// Support is judged on the mapped type before a long is narrowed to an integer. A long
        /// parameter is therefore checked as long but exposed as integer, while OriginalType still
        /// shows the declared type.
        /// </summary>
        internal static IActionParameter ToParameter(this IEdmxOperationParameter parameter, ISchema schema)
        {
            var zenranixType = parameter.Type.ToZenranixType(schema); 
            var support = zenranixType.IsSupportedInAction() ? PlatformSupport.Supported() : PlatformSupport.Create(Reason.ParameterTypeNotSupported);

            return new ActionParameter
            {
                Name = parameter.Name,
                OriginalType = parameter.Type.Definition.ToString(),
                ZenranixType = zenranixType is LongZenranixType ? new IntegerZenranixType() : zenranixType,
                PlatformSupport = support,
                Documentation = parameter.Documentation,
                CanBeEmpty = parameter.Nullable
            };
        }
    }

    internal static class EdmxPropertyExtensions
    {
        /// <summary>
        /// A complex-typed property is flattened one level into attributes for its sub-properties;
        /// any other property gives at most one attribute. Navigation and non-attribute properties
        /// give nothing. Names are checked against, and added to, the shared set.
        /// </summary>
        public static IEnumerable<IAttribute> CreateAttributes(this IEdmxProperty property, Option<IEdmxEntitySet> maybeEntitySet, HashSet<string> existingDisplayNames)
        { 
            if (property.Type is IEdmxComplexTypeReference complexTypeReference)
            {
                return complexTypeReference.Properties
                    .Select(p => p.CreateComplexAttribute(maybeEntitySet, property.Name, existingDisplayNames))
                    .Where(p => p != null);
            }
            return new[] { property.CreateNonComplexAttribute(maybeEntitySet, existingDisplayNames) }.Where(p => p != null);
        }
		
		/// <summary>
		/// For a complex property Address with a sub-property City, this gives display name
		/// "Address_City" and remote name "Address/City". Without an entity set, filtering and
		/// sorting are off; Updatable and Creatable are not set here.
		/// </summary>
		private static Attribute CreateComplexAttribute(this IEdmxProperty property, Option<IEdmxEntitySet> maybeEntitySet, string complexTypePropertyName, HashSet<string> existingDisplayNames) {
            var result = property.CreateAttribute();
            if (result != null) { 
                result.DisplayName = NameUtil.UniqueName(complexTypePropertyName + "_" + property.Name, existingDisplayNames);
                // Recording the chosen name makes a later property with the same base name receive
                // a different unique name.
                existingDisplayNames.Add(result.DisplayName); 
                result.RemoteName = complexTypePropertyName + "/" + property.Name;
                result.Filterable = maybeEntitySet.Fold(es => property.IsFilterable(es), () => false);
                result.Sortable = maybeEntitySet.Fold(es => property.IsSortable(es), () => false);
            }
            return result;
        }

        private static Attribute CreateNonComplexAttribute(this IEdmxProperty property, Option<IEdmxEntitySet> maybeEntitySet, HashSet<string> existingDisplayNames) {
            var result = property.CreateAttribute();
            if (result != null) { 
                result.DisplayName = NameUtil.UniqueName(property.Name, existingDisplayNames);
                existingDisplayNames.Add(result.DisplayName);
                result.RemoteName = property.Name;
                // Without an entity set, all four flags default to true here, whereas complex
                // sub-attributes default to false.
                result.Filterable = maybeEntitySet.Fold(es => property.IsFilterable(es), () => true); 
                result.Sortable = maybeEntitySet.Fold(es => property.IsSortable(es), () => true);
                result.Updatable = maybeEntitySet.Fold(es => property.IsUpdatable(es), () => true);
                result.Creatable = maybeEntitySet.Fold(es => property.IsInsertable(es), () => true);
            }
            return result;
        }

        /// <summary>
        /// Returns null for navigation properties and properties not flagged as attributes; the
        /// callers drop these nulls.
        /// </summary>
        private static Attribute CreateAttribute(this IEdmxProperty property) {
            if (property is IEdmxNavigationProperty || !property.IsAttribute) {
                return null;
            }
            var support = IsSupportedAsAttribute(property);

            // An attribute is still built when its type has no platform mapping. In that case
            // ZenranixType is null and the reason is recorded in PlatformSupport.
            return new Attribute
            {
                OriginalType = property.Type.Definition.ToString(),
                ZenranixType = property.Type.ToPrimitiveZenranixType(),
                PlatformSupport = support,
                Documentation = property.Documentation
            };
        }

        /// <summary>
        /// A navigation property is supported only when its partner exists and is among the
        /// partner's declaring type's properties. Otherwise the reason depends on this side: Many
        /// gives NoNavigationPropertyOnOtherSide, and One or ZeroOrOne gives
        /// InvalidAssociationNavigability.
        /// </summary>
        public static PlatformSupport IsSupported(this IEdmxNavigationProperty navigationProperty)
        {
            if (navigationProperty.Partner == null || !navigationProperty.Partner.DeclaringEntityType.Properties.Contains(navigationProperty.Partner))
            {
                var reason = navigationProperty.MultiplicityOfThisSide != EdmxMultiplicity.Many
                    ? Reason.InvalidAssociationNavigability
                    : Reason.NoNavigationPropertyOnOtherSide;
                return PlatformSupport.Create(reason);
            }

            return PlatformSupport.Supported();
        }

        /// <summary>
        /// Both checks are independent, so an unmappable property that is also kept out of the
        /// content gets two reasons.
        /// </summary>
        internal static PlatformSupport IsSupportedAsAttribute(this IEdmxProperty property)
        {
            var unsupportedReasons = new List<Reason>();

            if (property.Type.ToPrimitiveZenranixType() == null)
            {
                unsupportedReasons.Add(Reason.AttributeTypeNotSupported);
            }

            if (!property.KeepInContent)
            {
                unsupportedReasons.Add(Reason.AttributeNotInContent);
            }

            return PlatformSupport.Create(unsupportedReasons);
        }
    }
}
