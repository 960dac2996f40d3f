/*
 * Primitive value types; default(PrimitiveType) is Unknown because it comes first.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Integration;

public enum PrimitiveType
{
    Unknown,
    Boolean,
    Date,
    Time,
    DateTime,
    Decimal,
    Float,
    Integer,
    Long,
    Binary,
    String,
    AnyType
}
