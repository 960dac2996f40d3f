/*
 * Platform data kinds that primitive types and attributes are mapped onto.
 */
namespace Zenranix.Modeler.Integration.DataContract.Schema
{
    public enum DataTypeKind
    {
        Integer,
        String,
        Boolean,
        DateTime,
        Binary,
        Decimal,
        Long,
        Enumeration,
    }
}
