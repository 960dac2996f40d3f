/*
 * Primitive date-time type that is not allowed in keys and carries a settable SupportsLocalize
 * flag.
 */
namespace Zenranix.Modeler.Integration.DataContract.Schema;

public struct DateTimeZenranixType : IPrimitiveZenranixType
{
    public DataTypeKind DataTypeKind => DataTypeKind.DateTime;
    public bool SupportsLocalize { get; set; }
    public bool IsSupportedInKey => false;
    public string Name => "DateTime";
}
