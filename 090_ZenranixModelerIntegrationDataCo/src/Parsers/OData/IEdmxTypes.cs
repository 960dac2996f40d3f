/*
 * Declares version-neutral wrappers over an EDM model, so metadata can be walked without knowing
 * which OData version's library produced it. A model lists entity containers, which hold entity
 * sets, action imports and enum types. Each entity set points to an entity type, whose properties
 * carry type references that resolve through Definition to the type itself. Most interfaces also
 * expose documentation through IHasDocumentation.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData
{
    /// <summary>
    /// A use of a type, as on a property or parameter, with use-site facets such as nullability;
    /// Definition leads to the type itself.
    /// </summary>
    internal interface IEdmxTypeReference : IHasDocumentation
    {
        bool IsLong { get; }

        bool IsCollection { get; }

        bool IsEntity { get; }

        bool IsPrimitive { get; }

        IEdmxType Definition { get; }

        bool IsNullable { get; }
    }

    /// <summary>
    /// Any EDM type, whichever OData version produced it; the kinds below add what they have.
    /// </summary>
    internal interface IEdmxType : IHasDocumentation
    {
    }

    internal interface IEdmxCollectionType : IEdmxType, IHasDocumentation
    {
        IEdmxTypeReference ElementType { get; }
    }

    /// <summary>
    /// ToZenranixType may return null for primitive kinds the platform has no data kind for.
    /// </summary>
    internal interface IEdmxPrimitiveType : IEdmxType, IHasDocumentation
    {
        IPrimitiveZenranixType ToZenranixType();
    }

    internal interface IEdmxEntityTypeReference : IEdmxTypeReference
    {
        string Name { get; }

        string EntityTypeFullName { get; }
    }

    internal interface IEdmxStringTypeReference : IEdmxTypeReference
    {
        int? MaxLength { get; }
    }

    internal interface IEdmxEnumTypeReference : IEdmxTypeReference
    {
        string Name { get; }

        string EnumTypeFullName { get; }

        IEnumerable<string> MemberNames { get; }
    }

    internal interface IEdmxComplexTypeReference : IEdmxTypeReference
    {
        IEnumerable<IEdmxProperty> Properties { get; }
    }

    /// <summary>
    /// The capability checks take the entity set as a parameter. The V3 implementation ignores that
    /// set and reads the property's own annotations instead.
    /// </summary>
    internal interface IEdmxProperty : IHasDocumentation
    {
        string Name { get; }

        IEdmxTypeReference Type { get; }

        bool IsFilterable([NotNull] IEdmxEntitySet parent);

        bool IsSortable([NotNull] IEdmxEntitySet parent);

        bool IsUpdatable([NotNull] IEdmxEntitySet parent);

        bool IsInsertable([NotNull] IEdmxEntitySet parent);

        /// <summary>
        /// In V3 both flags are true unless an annotation explicitly sets them to the string
        /// "false".
        /// </summary>
        bool KeepInContent { get; }

        bool IsAttribute { get; }
    }

    /// <summary>
    /// Callers must null-check Partner before walking to the other side of the link.
    /// </summary>
    internal interface IEdmxNavigationProperty : IEdmxProperty
    {
        IEdmxEntityType DeclaringEntityType { get; }

        IEdmxEntityType Target { get; }

        EdmxMultiplicity MultiplicityOfThisSide { get; }

        [CanBeNull]
        IEdmxNavigationProperty Partner { get; }

        (string Namespace, string Name) QualifiedAssociationName { get; }
    }

    internal interface IEdmxEntityType : IEdmxType, IHasDocumentation
    {
        string Name { get; }

        string FullName { get; }

        string Namespace { get; }

        /// <summary>
        /// Key is marked never null, so callers can iterate it without a check.
        /// </summary>
        [NotNull]
        IEnumerable<IEdmxProperty> Key { get; }

        /// <summary>
        /// HasStream marks entity types whose instances carry a media stream.
        /// </summary>
        bool HasStream { get; }

        IEnumerable<IEdmxProperty> Properties { get; }
    }

    internal interface IEdmxModel : IHasDocumentation
    {
        ODataVersion ODataVersion { get; }

        /// <summary>
        /// Nullable, so a missing value is kept apart from an explicit false.
        /// </summary>
        bool? SupportsQuerySegment { get; }

        /// <summary>
        /// The outer sequence may be null, and it holds string sequences rather than a flat list,
        /// so check it before enumerating.
        /// </summary>
        [CanBeNull]
        IEnumerable<IEnumerable<string>> References { get; }

        IEnumerable<string> DeclaredNamespaces { get; }

        IEnumerable<IEdmxEntityContainer> EntityContainers { get; }

        IEnumerable<IEdmxEntityType> EntityTypes { get; }
    }

    /// <summary>
    /// Unlike most interfaces here, enum types expose no documentation.
    /// </summary>
    internal interface IEdmxEnumType
    {
        string Name { get; }

        string FullName { get; }

        IEnumerable<string> MemberNames { get; }
    }

    internal interface IEdmxActionImport : IHasDocumentation
    {
        string Name { get; }

        IEnumerable<IEdmxOperationParameter> Parameters { get; }

        IEdmxTypeReference ReturnType { get; }
    }

    internal interface IEdmxOperationParameter : IHasDocumentation
    {
        string Name { get; }

        IEdmxTypeReference Type { get; }

        bool Nullable { get; }
    }

    /// <summary>
    /// Unknown is the first member and so the default value of an uninitialized field.
    /// </summary>
    public enum EdmxMultiplicity
    {
        Unknown,

        ZeroOrOne,

        One,

        Many
    }

    internal interface IEdmxEntityContainer : IHasDocumentation
    {
        IEnumerable<IEdmxEntitySet> EntitySets { get; }

        IEnumerable<IEdmxActionImport> ActionImports { get; }

        IEnumerable<IEdmxEnumType> EnumTypes { get; }
    }

    /// <summary>
    /// These flags describe capabilities of the whole set, while per-property restrictions go
    /// through IEdmxProperty with this set as parent.
    /// </summary>
    internal interface IEdmxEntitySet : IHasDocumentation
    {
        string Name { get; }

        IEdmxEntityType ElementType { get; }

        bool IsCountable { get; }

        bool IsInsertable { get; }

        bool IsUpdatable { get; }

        bool IsDeletable { get; }

        bool IsTopSupported { get; }

        bool IsSkipSupported { get; }
    }
}
