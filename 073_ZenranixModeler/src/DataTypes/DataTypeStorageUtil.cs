/*
 * Turns a DataType value into the matching DataTypeStorage object. It keeps the current object
 * when that object already converts to an equal value, and otherwise builds a new one chosen by
 * the value's kind.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.DataTypes;

public static class DataTypeStorageUtil
{
    [Pure]
    public static DataTypeStorage FromDataType([CanBeNull] this DataTypeStorage currentValue, DataType newValue 
    )
    {
        // A null currentValue skips reuse and always yields a new object. Reuse depends on ==
        // between the two DataType values, so an existing object whose ToDataType differs is
        // replaced.
        if (currentValue != null && currentValue.ToDataType() == newValue)
        {
            return currentValue;
        }

        switch (newValue.Kind)
        {
            case DataTypeKind.Unknown:
                return new UnknownType(null);
            case DataTypeKind.Void:
                return new VoidType(null);
            case DataTypeKind.Empty:
                return new EmptyType(null);
            case DataTypeKind.Boolean:
                return new BooleanType(null);
            case DataTypeKind.Binary:
                return new BinaryType(null);
            // Range kinds share the storage class of their base kind, so DecimalRange and Decimal
            // both produce a DecimalType. Only the null container is passed in, so no range bounds
            // reach the new object.
            case DataTypeKind.Decimal:
            case DataTypeKind.DecimalRange:
                return new DecimalType(null);
            case DataTypeKind.Integer:
            case DataTypeKind.IntegerRange:
                return new IntegerType(null);
            case DataTypeKind.Float:
            case DataTypeKind.FloatRange:
                return new FloatType(null);
            case DataTypeKind.DateTime:
            case DataTypeKind.DateTimeRange:
                return new DateTimeType(null);
            case DataTypeKind.String:
                return new StringType(null);
            // Enumeration, Object and List are the only kinds that carry an identifier from
            // newValue into the new object.
            case DataTypeKind.Enumeration:
                return new EnumerationType(null, newValue.EnumerationId);
            case DataTypeKind.Object:
                return new ObjectType(null, newValue.EntityId);
            case DataTypeKind.List:
                return new ListType(null, newValue.EntityId);
            default:
                // Any kind not listed above ends in ArgumentOutOfRangeException.
                throw new ArgumentOutOfRangeException();
        }
    }
}
