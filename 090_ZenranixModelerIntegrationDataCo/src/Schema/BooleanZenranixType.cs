/*
 * Primitive boolean type marker that is allowed in keys and named "Boolean".
 */
namespace Zenranix.Modeler.Integration.DataContract.Schema;

public struct BooleanZenranixType : IPrimitiveZenranixType
{
    public DataTypeKind DataTypeKind => DataTypeKind.Boolean;

    public bool IsSupportedInKey => true;
    public string Name => "Boolean";
}
