/*
 * Primitive binary type marker that is allowed in keys and named "Binary".
 */
namespace Zenranix.Modeler.Integration.DataContract.Schema;

public struct BinaryZenranixType : IPrimitiveZenranixType
{
    public DataTypeKind DataTypeKind => DataTypeKind.Binary;

    public bool IsSupportedInKey => true;
    public string Name => "Binary";
}
