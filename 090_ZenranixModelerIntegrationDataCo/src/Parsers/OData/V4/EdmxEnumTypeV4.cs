/*
 * Wraps an OData v4 enum type without a model and exposes its names.
 */
using Microsoft.OData.Edm;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V4;

internal class EdmxEnumTypeV4 : IEdmxEnumType
{
    [NotNull] private readonly IEdmEnumType enumType;

    public EdmxEnumTypeV4([NotNull] IEdmEnumType enumType)
    {
        this.enumType = enumType;
    }

    public string Name => enumType.Name;

    public string FullName => enumType.FullName();

    /// <summary>
    /// Each access builds and returns a new list of the member names.
    /// </summary>
    public IEnumerable<string> MemberNames => enumType.Members.Select(enumMember => enumMember.Name).ToList();
}
