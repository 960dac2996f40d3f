// Stand-in for Microsoft.Data.Edm (OData V1-V3 entity data model): the element interfaces and enums
// the callers use.
using System;
using System.Collections.Generic;
using Microsoft.Data.Edm.Annotations;

namespace Microsoft.Data.Edm
{
    public interface IEdmElement
    {
    }

    public interface IEdmNamedElement : IEdmElement
    {
        string Name { get; }
    }

    public interface IEdmSchemaElement : IEdmNamedElement
    {
        string Namespace { get; }
    }

    public interface IEdmModel : IEdmElement
    {
        IEnumerable<IEdmSchemaElement> SchemaElements { get; }

        IEdmDirectValueAnnotationsManager DirectValueAnnotationsManager { get; }

        IEdmSchemaType FindDeclaredType(string qualifiedName);

        IEdmEntityContainer FindDeclaredEntityContainer(string name);
    }

    public interface IEdmEntityContainer : IEdmSchemaElement
    {
        IEnumerable<IEdmEntitySet> EntitySetElements { get; }

        IEdmEntitySet FindEntitySet(string setName);
    }

    public interface IEdmEntitySet : IEdmNamedElement
    {
        IEdmEntityType ElementType { get; }

        IEdmEntityContainer Container { get; }
    }

    public enum EdmTypeKind
    {
        None,
        Primitive,
        Entity,
        Complex,
        Row,
        Collection,
        EntityReference,
        Enum
    }

    public interface IEdmType : IEdmElement
    {
        EdmTypeKind TypeKind { get; }
    }

    public interface IEdmSchemaType : IEdmSchemaElement, IEdmType
    {
    }

    public interface IEdmStructuredType : IEdmType
    {
        bool IsAbstract { get; }

        bool IsOpen { get; }

        IEdmStructuredType BaseType { get; }

        IEnumerable<IEdmProperty> DeclaredProperties { get; }

        IEdmProperty FindProperty(string name);
    }

    public interface IEdmComplexType : IEdmStructuredType, IEdmSchemaType
    {
    }

    public interface IEdmEntityType : IEdmStructuredType, IEdmSchemaType
    {
        IEnumerable<IEdmStructuralProperty> DeclaredKey { get; }
    }

    public interface IEdmPrimitiveType : IEdmSchemaType
    {
        EdmPrimitiveTypeKind PrimitiveKind { get; }
    }

    public interface IEdmCollectionType : IEdmType
    {
        IEdmTypeReference ElementType { get; }
    }

    public interface IEdmTypeReference : IEdmElement
    {
        bool IsNullable { get; }

        IEdmType Definition { get; }
    }

    public interface IEdmPrimitiveTypeReference : IEdmTypeReference
    {
    }

    public interface IEdmStringTypeReference : IEdmPrimitiveTypeReference
    {
        bool IsUnbounded { get; }

        int? MaxLength { get; }

        bool? IsUnicode { get; }

        bool? IsFixedLength { get; }
    }

    public enum EdmPropertyKind
    {
        None,
        Structural,
        Navigation
    }

    public interface IEdmProperty : IEdmNamedElement
    {
        EdmPropertyKind PropertyKind { get; }

        IEdmTypeReference Type { get; }

        IEdmStructuredType DeclaringType { get; }
    }

    public interface IEdmStructuralProperty : IEdmProperty
    {
        string DefaultValueString { get; }
    }

    public interface IEdmNavigationProperty : IEdmProperty
    {
        IEdmNavigationProperty Partner { get; }

        bool IsPrincipal { get; }
    }

    public enum EdmMultiplicity
    {
        Unknown,
        ZeroOrOne,
        One,
        Many
    }

    public enum EdmPrimitiveTypeKind
    {
        None,
        Binary,
        Boolean,
        Byte,
        DateTime,
        DateTimeOffset,
        Decimal,
        Double,
        Guid,
        Int16,
        Int32,
        Int64,
        SByte,
        Single,
        String,
        Stream,
        Time,
        Geography,
        GeographyPoint,
        GeographyLineString,
        GeographyPolygon,
        GeographyCollection,
        GeographyMultiPolygon,
        GeographyMultiLineString,
        GeographyMultiPoint,
        Geometry,
        GeometryPoint,
        GeometryLineString,
        GeometryPolygon,
        GeometryCollection,
        GeometryMultiPolygon,
        GeometryMultiLineString,
        GeometryMultiPoint
    }

    /// <summary>
    /// The Documentation element of a CSDL element: Summary and LongDescription.
    /// </summary>
    public interface IEdmDocumentation
    {
        string Summary { get; }

        string Description { get; }
    }
}

namespace Microsoft.Data.Edm.Values
{
    public interface IEdmValue : IEdmElement
    {
    }

    public interface IEdmStringValue : IEdmValue
    {
        string Value { get; }
    }
}

namespace Microsoft.Data.Edm.Annotations
{
    /// <summary>
    /// An attribute of a foreign namespace on a CSDL element (e.g. sap:filterable="false").
    /// </summary>
    public interface IEdmDirectValueAnnotation : IEdmNamedElement
    {
        string NamespaceUri { get; }

        object Value { get; }
    }

    public interface IEdmDirectValueAnnotationsManager
    {
        IEnumerable<IEdmDirectValueAnnotation> GetDirectValueAnnotations(IEdmElement element);

        object GetAnnotationValue(IEdmElement element, string namespaceName, string localName);
    }
}

namespace Microsoft.Data.Edm.Validation
{
    public enum EdmErrorCode
    {
        InvalidErrorCodeValue = 0,
        XmlError = 3,
        UnexpectedXmlElement = 6,
        InvalidVersionNumber = 12,
        EmptyFile = 13,
        BadUnresolvedType = 228
    }

    public class EdmError
    {
        public EdmError(EdmErrorCode errorCode, string errorMessage)
        {
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
        }

        public EdmErrorCode ErrorCode { get; }

        public string ErrorMessage { get; }

        public override string ToString() => ErrorCode + " : " + ErrorMessage;
    }
}
