// Stand-in for Microsoft.Data.Edm (OData V1-V3 entity data model): the extension methods and type
// semantics the callers use.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.Edm.Annotations;
using Microsoft.Data.Edm.Library;

namespace Microsoft.Data.Edm
{
    public static class ExtensionMethods
    {
        public static IEnumerable<IEdmEntityContainer> EntityContainers(this IEdmModel model)
        {
            return model.SchemaElements.OfType<IEdmEntityContainer>();
        }

        public static IEnumerable<IEdmEntitySet> EntitySets(this IEdmEntityContainer container)
        {
            return container.EntitySetElements;
        }

        public static string FullName(this IEdmSchemaElement element)
        {
            return string.IsNullOrEmpty(element.Namespace) ? element.Name : element.Namespace + "." + element.Name;
        }

        public static IEdmEntityType BaseEntityType(this IEdmEntityType type)
        {
            return type.BaseType as IEdmEntityType;
        }

        public static IEnumerable<IEdmProperty> Properties(this IEdmStructuredType type)
        {
            var inherited = type.BaseType == null ? Enumerable.Empty<IEdmProperty>() : type.BaseType.Properties();
            return inherited.Concat(type.DeclaredProperties);
        }

        public static IEnumerable<IEdmStructuralProperty> StructuralProperties(this IEdmStructuredType type)
        {
            return type.Properties().OfType<IEdmStructuralProperty>();
        }

        public static IEnumerable<IEdmNavigationProperty> NavigationProperties(this IEdmEntityType type)
        {
            return type.Properties().OfType<IEdmNavigationProperty>();
        }

        public static IEnumerable<IEdmNavigationProperty> DeclaredNavigationProperties(this IEdmEntityType type)
        {
            return type.DeclaredProperties.OfType<IEdmNavigationProperty>();
        }

        /// <summary>
        /// The key declared on the type or, when it declares none, on its nearest base type.
        /// </summary>
        public static IEnumerable<IEdmStructuralProperty> Key(this IEdmEntityType type)
        {
            for (var current = type; current != null; current = current.BaseEntityType())
            {
                if (current.DeclaredKey != null && current.DeclaredKey.Any())
                    return current.DeclaredKey;
            }
            return null;
        }

        public static IEdmEntityType DeclaringEntityType(this IEdmNavigationProperty property)
        {
            return property.DeclaringType as IEdmEntityType;
        }

        public static IEdmEntityType ToEntityType(this IEdmNavigationProperty property)
        {
            var definition = property.Type.Definition;
            if (definition is IEdmCollectionType collection)
                definition = collection.ElementType.Definition;
            return definition as IEdmEntityType;
        }

        /// <summary>
        /// How many entities the property leads to: the multiplicity of the association end it
        /// points at.
        /// </summary>
        public static EdmMultiplicity Multiplicity(this IEdmNavigationProperty property)
        {
            return property is CsdlNavigationProperty csdl ? csdl.ToMultiplicity : EdmMultiplicity.Unknown;
        }

        public static IEnumerable<IEdmDirectValueAnnotation> DirectValueAnnotations(this IEdmModel model, IEdmElement element)
        {
            return model.DirectValueAnnotationsManager.GetDirectValueAnnotations(element);
        }

        public static IEdmDocumentation GetDocumentation(this IEdmModel model, IEdmElement element)
        {
            return (element as CsdlElement)?.Documentation;
        }

        /// <summary>
        /// The m:DataServiceVersion of the metadata document, or null when it gives none.
        /// </summary>
        public static Version GetDataServiceVersion(this IEdmModel model)
        {
            return (model as CsdlModel)?.DataServiceVersion;
        }

        public static Version GetEdmVersion(this IEdmModel model)
        {
            return (model as CsdlModel)?.EdmVersion;
        }

        public static IEdmEntityType FindDeclaredEntityType(this IEdmModel model, string qualifiedName)
        {
            return model.FindDeclaredType(qualifiedName) as IEdmEntityType;
        }
    }

    /// <summary>
    /// Questions about type references, as extension methods.
    /// </summary>
    public static class EdmTypeSemantics
    {
        public static bool IsCollection(this IEdmTypeReference type) => type?.Definition?.TypeKind == EdmTypeKind.Collection;

        public static bool IsEntity(this IEdmTypeReference type) => type?.Definition?.TypeKind == EdmTypeKind.Entity;

        public static bool IsComplex(this IEdmTypeReference type) => type?.Definition?.TypeKind == EdmTypeKind.Complex;

        public static bool IsPrimitive(this IEdmTypeReference type) => type?.Definition?.TypeKind == EdmTypeKind.Primitive;

        public static bool IsString(this IEdmTypeReference type) => PrimitiveKind(type) == EdmPrimitiveTypeKind.String;

        public static bool IsInt16(this IEdmTypeReference type) => PrimitiveKind(type) == EdmPrimitiveTypeKind.Int16;

        public static bool IsInt32(this IEdmTypeReference type) => PrimitiveKind(type) == EdmPrimitiveTypeKind.Int32;

        public static bool IsInt64(this IEdmTypeReference type) => PrimitiveKind(type) == EdmPrimitiveTypeKind.Int64;

        public static bool IsIntegral(this IEdmTypeReference type) =>
            PrimitiveKind(type) is EdmPrimitiveTypeKind.Byte or EdmPrimitiveTypeKind.SByte or EdmPrimitiveTypeKind.Int16 or EdmPrimitiveTypeKind.Int32 or EdmPrimitiveTypeKind.Int64;

        public static bool IsBoolean(this IEdmTypeReference type) => PrimitiveKind(type) == EdmPrimitiveTypeKind.Boolean;

        public static bool IsDecimal(this IEdmTypeReference type) => PrimitiveKind(type) == EdmPrimitiveTypeKind.Decimal;

        public static bool IsBinary(this IEdmTypeReference type) => PrimitiveKind(type) == EdmPrimitiveTypeKind.Binary;

        public static IEdmPrimitiveType PrimitiveDefinition(this IEdmTypeReference type) => type?.Definition as IEdmPrimitiveType;

        public static EdmPrimitiveTypeKind PrimitiveKind(this IEdmTypeReference type) =>
            (type?.Definition as IEdmPrimitiveType)?.PrimitiveKind ?? EdmPrimitiveTypeKind.None;

        public static IEdmEntityType EntityDefinition(this IEdmTypeReference type) => type?.Definition as IEdmEntityType;

        public static IEdmCollectionType CollectionDefinition(this IEdmTypeReference type) => type?.Definition as IEdmCollectionType;
    }
}
