/*
 * Wraps a reference to an enum type. Name and MemberNames come from the enum type passed in, while
 * EnumTypeFullName is read from the reference's own definition.
 */
using Microsoft.OData.Edm;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V4;

internal class EdmxEnumTypeReferenceV4 : EdmxTypeReferenceV4, IEdmxEnumTypeReference
{
    [NotNull] private readonly IEdmTypeReference enumTypeReference;
    [NotNull] private readonly IEdmEnumType enumType;

    public EdmxEnumTypeReferenceV4([NotNull] IEdmModel model, [NotNull] IEdmTypeReference enumTypeReference, [NotNull] IEdmEnumType enumType) : base(model, enumTypeReference)
    {
        this.enumTypeReference = enumTypeReference;
        this.enumType = enumType;
    }

    public string Name => enumType.Name;

    public string EnumTypeFullName => enumTypeReference.Definition.FullTypeName();

    /// <summary>
    /// The projection is lazy, so the enum type's members are read again on each enumeration.
    /// </summary>
    public IEnumerable<string> MemberNames => enumType.Members.Select(m => m.Name);
}
