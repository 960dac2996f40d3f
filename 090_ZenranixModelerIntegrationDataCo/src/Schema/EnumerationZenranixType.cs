/*
 * Primitive type that points to an enumeration by full name, which GetSchemaEnumeration uses for
 * lookup. The display name is quoted, as in "Enumeration 'Color'". It is not allowed in keys.
 */
namespace Zenranix.Modeler.Integration.DataContract.Schema;

public struct EnumerationZenranixType : IPrimitiveZenranixType
{
    public EnumerationZenranixType(string name, string enumerationFullName)
    {
        Name = "Enumeration '" + name + "'";
        EnumerationFullName = enumerationFullName;
    }

    public DataTypeKind DataTypeKind => DataTypeKind.Enumeration;
    public bool IsSupportedInKey => false;
    public string Name { get; }
    public string EnumerationFullName { get; }
}
