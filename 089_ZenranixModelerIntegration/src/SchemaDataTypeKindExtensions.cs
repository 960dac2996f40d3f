// Written from its callers (ODataMappedValue and ODataEntitySourceExtensions compare a schema
// attribute's kind with the kind of the local attribute's data type).
using SchemaDataTypeKind = Zenranix.Modeler.Integration.DataContract.Schema.DataTypeKind;
using DataTypeKind = Zenranix.Modeler.Common.DataTypeKind;

namespace Zenranix.Modeler.Integration
{
    public static class SchemaDataTypeKindExtensions
    {
        /// <summary>
        /// The model's data-type kind of a contract's data-type kind. The model has one kind for
        /// integers and longs, so Long maps to Integer.
        /// </summary>
        public static DataTypeKind ToDataTypeKind(this SchemaDataTypeKind kind)
        {
            switch (kind)
            {
                case SchemaDataTypeKind.Integer:
                case SchemaDataTypeKind.Long:
                    return DataTypeKind.Integer;
                case SchemaDataTypeKind.String:
                    return DataTypeKind.String;
                case SchemaDataTypeKind.Boolean:
                    return DataTypeKind.Boolean;
                case SchemaDataTypeKind.DateTime:
                    return DataTypeKind.DateTime;
                case SchemaDataTypeKind.Binary:
                    return DataTypeKind.Binary;
                case SchemaDataTypeKind.Decimal:
                    return DataTypeKind.Decimal;
                case SchemaDataTypeKind.Enumeration:
                    return DataTypeKind.Enumeration;
                default:
                    return DataTypeKind.Unknown;
            }
        }
    }
}
