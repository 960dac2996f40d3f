/*
 * Primitive long type marker that is allowed in keys and named "Long".
 */
namespace Zenranix.Modeler.Integration.DataContract.Schema;

public struct LongZenranixType : IPrimitiveZenranixType
{
    public DataTypeKind DataTypeKind => DataTypeKind.Long;

    public bool IsSupportedInKey => true;
    public string Name => "Long";
}
