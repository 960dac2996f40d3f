/*
 * Primitive integer type marker that is allowed in keys and named "Integer".
 */
namespace Zenranix.Modeler.Integration.DataContract.Schema;

public struct IntegerZenranixType : IPrimitiveZenranixType
{
    public DataTypeKind DataTypeKind => DataTypeKind.Integer;

    public bool IsSupportedInKey => true;
    public string Name => "Integer";
}
