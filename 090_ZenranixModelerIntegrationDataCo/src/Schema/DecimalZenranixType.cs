/*
 * Primitive decimal type marker that is allowed in keys and named "Decimal".
 */
namespace Zenranix.Modeler.Integration.DataContract.Schema;

public struct DecimalZenranixType : IPrimitiveZenranixType
{
    public DataTypeKind DataTypeKind => DataTypeKind.Decimal;

    public bool IsSupportedInKey => true;
    public string Name => "Decimal";
}
