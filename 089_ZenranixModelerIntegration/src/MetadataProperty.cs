/*
 * Base for the structural properties placed on entity types. Create picks a subclass for each kind
 * of data member, and each subclass builds its EDM property with description annotations taken
 * from its Element. The shared helper maps the modeler's data type kinds to EDM primitive kinds.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Microsoft.OData.Edm;

namespace Zenranix.Modeler.Integration
{
    internal abstract class MetadataProperty
    {
        protected abstract IHasPublicDocumentation Element { get; }
        public abstract Annotated<IEdmStructuralProperty> CreateEdmStructuralProperty(IEdmStructuredType declaringType);

        /// <summary>
        /// Defaults to not being a key; subclasses can override it.
        /// </summary>
        public virtual bool IsKey => false;

        /// <summary>
        /// Enumerations are exposed as strings and DateTime as DateTimeOffset. Any other kind
        /// throws, which stops the property from being built.
        /// </summary>
        protected static EdmPrimitiveTypeKind CreateEdmPrimitiveTypeKind(DataType type)
        {
            switch (type.Kind)
            {
                case DataTypeKind.String:
                case DataTypeKind.Enumeration:
                    return EdmPrimitiveTypeKind.String;

                case DataTypeKind.Integer:
                    return EdmPrimitiveTypeKind.Int64;

                case DataTypeKind.Decimal:
                    return EdmPrimitiveTypeKind.Decimal;

                case DataTypeKind.DateTime:
                    return EdmPrimitiveTypeKind.DateTimeOffset;

                case DataTypeKind.Binary:
                    return EdmPrimitiveTypeKind.Binary;

                case DataTypeKind.Boolean:
                    return EdmPrimitiveTypeKind.Boolean;

                default:
                    throw new Exception($"Type {type} is not supported");
            }
        }

        public static Option<MetadataProperty> Create(IDataMember dataMember)
        {
            switch (dataMember)
            {

                // Because switch cases are tested in order, a member matching both this case and
                // DataAttribute takes the system id form.
                case SystemIdDataAttribute systemIdDataAttribute:
                    return Option.Some<MetadataProperty>(new SystemIdDataAttributeProperty((systemIdDataAttribute)));

                case DataAttribute dataAttribute:
                    return Option.Some<MetadataProperty>(new DataAttributeProperty(dataAttribute));

                // An association becomes a plain property only when its document is a published
                // OData service that does not publish associations. Otherwise, associations come
                // out as navigation properties built from the association pairs.
                case DataAssociation dataAssociation when dataAssociation.GetDocument() is PublishedODataService publishedODataService
                    && !publishedODataService.PublishAssociations:
                    return Option.Some<MetadataProperty>(new DataAssociationProperty(dataAssociation));

                // Other member kinds, and associations failing the check above, produce no
                // property.
                default:
                    return Option.None;
            }
        }
    }
}
