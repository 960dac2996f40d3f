/*
 * Model interface for one node of a mapping schema tree. Each element exposes its parent, its
 * ElementType kind, its path and cached children, its qualified, local and exposed names, and its
 * occurrence bounds and nillability. It also gives a primitive type with length and digit facets,
 * and error and warning text. The many Is flags classify the element, for example as a choice or
 * inheritance option. Compare and RefersToSameSource are two distinct tests between elements.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    [ModelInterface("Mappings", "Element")]
    public interface IElement : IDocumentObject
    {
        IElement ParentElement { get; }

        ElementType ElementType { get; }

        IElementPath Path { get; }

        /// <summary>
        /// Unlike the Path property, this takes a content type, XML or JSON, so a path can be
        /// requested for each format.
        /// </summary>
        IElementPath GetPath(ContentType contentType);

        System.Collections.Generic.IList<IElement> CachedChildren { get; }

        string QualifiedName { get; }
        string QualifiedTypeName { get; }
        string TypeName { get; }
        string ExposedName { get; set; }
        string ExposedItemName { get; set; }
        string DisplayName { get; }
        string LocalName { get; }
        string NamespaceName { get; }
        int MinOccurs { get; set; }
        int MaxOccurs { get; }
        bool Nillable { get; set; }
        bool IsMany { get; }
        bool IsOptional { get; }
        string Occurrence { get; }
        bool IsValueType { get; }
        bool IsObjectType { get; }
        bool IsObjectOrValueType { get; }
        bool IsChoiceType { get; }
        bool IsInheritanceType { get; }
        bool IsChoiceOrInheritanceType { get; }
        bool IsChoiceOptionType { get; }
        bool IsInheritanceOptionType { get; }
        bool IsChoiceOrInheritanceOptionType { get; }
        bool CanBeRootElement { get; }
        int MaxLength { get; }
        int TotalDigits { get; }
        int FractionDigits { get; }
        PrimitiveType PrimitiveType { get; }
        string Type { get; }
        bool IsDefaultType { get; }
        string ErrorMessage { get; }
        string WarningMessage { get; }
        bool CanWrite { get; }

        LegacyElementNode LegacyCreateElementNode(bool isImport);

        bool Compare(IElement otherElement);
        bool RefersToSameSource(IElement otherElement);
    }
}
