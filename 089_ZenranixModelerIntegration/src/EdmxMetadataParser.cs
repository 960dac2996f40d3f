/*
 * Read-only interfaces describe an OData EDM model independently of which OData version produced
 * it. Navigation runs from the model through entity containers and entity sets to entity types.
 * Entity types expose key and ordinary properties, and each property's type reference leads to a
 * type definition. The definition is tested against the collection, primitive or entity kinds. The
 * model itself decides, per property, IsKeepInContent and IsAttribute.
 */
using Zenranix.Modeler.Utility;
using Microsoft.OData.Edm;
using System;
using System.Collections.Generic;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration {
    public interface IEdmxModel {
        ODataVersion ODataVersion { get; }
        bool IsKeepInContent(IEdmxProperty property);
        bool IsAttribute(IEdmxProperty property);
        IEnumerable<IEdmxEntityContainer> EntityContainers { get; }
    }

    public interface IEdmxEntityContainer {
        IEnumerable<IEdmxEntitySet> EntitySets { get; }
    }

    public interface IEdmxEntitySet {
        string Name { get; }
        IEdmxEntityType ElementType { get; }
    }

    /// <summary>
    /// Any EDM type, whichever OData version produced it; the kinds below add what they have.
    /// </summary>
    public interface IEdmxType {
    }

    public interface IEdmxEntityType : IEdmxType {
        string Name { get; }
        string FullName { get; } // Unique across all types
        /// <summary>
        /// Marked NotNull, so callers may enumerate the key without a null check.
        /// </summary>
        [NotNull] IEnumerable<IEdmxProperty> Key { get; }
        IEnumerable<IEdmxProperty> Properties { get; }
    }

    public interface IEdmxCollectionType : IEdmxType {
        IEdmxTypeReference ElementType { get; }
    }

    public interface IEdmxPrimitiveType : IEdmxType {
        /// <summary>
        /// Returns a function rather than a type, so the attribute type is only built once a
        /// document object is passed in.
        /// </summary>
        Func<Zenranix.Modeler.Common.IDocumentObject, Zenranix.Modeler.DomainModels.IAttributeType> ToAttributeType();
    }

    public interface IEdmxNavigationProperty : IEdmxProperty {
        IEdmxEntityType DeclaringEntityType { get; }
        IEdmxEntityType Target { get; }
        EdmxMultiplicity Multiplicity { get; }
        /// <summary>
        /// Null when the navigation property has no partner, so callers must check before following
        /// it back.
        /// </summary>
        [CanBeNull] IEdmxNavigationProperty Partner { get; }
        (string PackageName, string ElementName) QualifiedAssociationName { get; }
    }

    public interface IEdmxProperty {
        string Name { get; }
        IEdmxTypeReference Type { get; }
    }

    public interface IEdmxStringTypeReference : IEdmxTypeReference {
        /// <summary>
        /// Nullable, so callers must handle a reference that carries no length.
        /// </summary>
        int? MaxLength { get; }
    }

    public interface IEdmxTypeReference {
        bool IsIntegral { get; }
        bool IsLong { get; }
        bool IsCollection { get; }

        /// <summary>
        /// The underlying type, which callers test against IEdmxEntityType, IEdmxCollectionType or
        /// IEdmxPrimitiveType to learn its kind.
        /// </summary>
        IEdmxType Definition { get; }
    }

    public enum AttributeTypeKind {
        AutoNumber, Binary, Boolean, Decimal, DateTime, Enum, HashString, Integer, Long, String,
        // the older attribute types IAttrUtil maps to and from
        Currency, Float
    }

    /// <summary>
    /// Unknown comes first, so default(EdmxMultiplicity) is Unknown.
    /// </summary>
    public enum EdmxMultiplicity {
        Unknown, ZeroOrOne, One, Many
    }
}
