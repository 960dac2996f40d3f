/*
 * Builds the OData EDM entity type and entity set that describe a published resource, returning
 * each model element together with the vocabulary annotations made for it. The constructor turns
 * the resource's data entity members into metadata properties once; CreateEdmEntityType then adds
 * each one as a structural property, and as a key when flagged, collecting their annotations.
 * CreateEdmEntitySet wraps a given element type in a set named by the resource path.
 * SystemIdDataAttributeProperty is a metadata property that always reports itself as a key.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Vocabularies;

namespace Zenranix.Modeler.Integration
{
    class ResourceEntitySet
    {
        private readonly PublishedODataResource resource;
        private readonly List<MetadataProperty> metadataProperties;

        public ResourceEntitySet(PublishedODataResource resource)
        {
            this.resource = resource;
            // Members for which MetadataProperty.Create yields no value are dropped here, so later
            // loops can read Value without checks; the list is built once and reused by every
            // CreateEdmEntityType call.
            metadataProperties = resource.DataEntity.ChildMembers.Select(MetadataProperty.Create).Where(v => v.HasValue).Select(v => v.Value).ToList();
        }

        public DomainModels.EntityIdentifier EntityId => resource.DataEntity.EntityId;

        public Annotated<IEdmEntityType> CreateEdmEntityType()
        {
            // The type's namespace comes from the container service and its name is the resource's
            // exposed name.
            var entityType = new EdmEntityType(resource.ContainerService.NamespaceName, resource.ExposedName);
            var annotations = resource.CreateDescriptionAnnotations(entityType).ToList();

            foreach (MetadataProperty metadataProperty in metadataProperties)
            {
                var property = metadataProperty.CreateEdmStructuralProperty(entityType);
                entityType.AddProperty(property.Value);
                // Every property flagged as key is added, so two such members give a composite key
                // whose order follows the member order.
                if (metadataProperty.IsKey)
                {
                    entityType.AddKeys(property.Value);
                }

                annotations.AddRange(property.Annotations);
            }

            return new Annotated<IEdmEntityType>(entityType, annotations);
        }

        public Annotated<EdmEntitySet> CreateEdmEntitySet(IEdmEntityContainer container, IEdmEntityType elementType)
        {
            var entitySet = new EdmEntitySet(container, resource.Path, elementType);

            // The same false value is passed to the Insertable, Updatable, Deletable and
            // Searchable helpers for this set.
            var annotations = new IEdmVocabularyAnnotation[]
            {
                CapabilitiesVocabulary.Insertable(entitySet, false),
                CapabilitiesVocabulary.Updatable(entitySet, false),
                CapabilitiesVocabulary.Deletable(entitySet, false), CapabilitiesVocabulary.Searchable(entitySet, false),
            };

            return new Annotated<EdmEntitySet>(entitySet, annotations);
        }
    }

    class SystemIdDataAttributeProperty : MetadataProperty
    {
        private readonly SystemIdDataAttribute systemIdDataAttribute;

        public SystemIdDataAttributeProperty(SystemIdDataAttribute systemIdDataAttribute)
        {
            this.systemIdDataAttribute = systemIdDataAttribute;
        }

        protected override IHasPublicDocumentation Element
        {
            get { return systemIdDataAttribute; }
        }

        public override bool IsKey
        {
            get { return true; }
        }

        public override Annotated<IEdmStructuralProperty> CreateEdmStructuralProperty(IEdmStructuredType declaringType)
        {
            // The primitive kind is derived from the attribute's data type, and nullability
            // follows its IsNillable flag.
            var type = EdmCoreModel.Instance.GetPrimitive(CreateEdmPrimitiveTypeKind(systemIdDataAttribute.DataType), systemIdDataAttribute.IsNillable);
            IEdmStructuralProperty property = new EdmStructuralProperty(declaringType, systemIdDataAttribute.ExposedName, type);

            // Alongside the description annotation, an IsAttributeAnnotation with false is
            // appended for the property.
            return Annotated<IEdmStructuralProperty>.WithDescription(property, systemIdDataAttribute).Append(new IsAttributeAnnotation(property, false));
        }
    }
}
