/*
 * Produces the stored node for a DataType value, reusing the current node when it already converts
 * to the same value.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.DataTypes
{
	public static class DataTypeStorageUtil
	{
		[Pure]
		public static DataTypeStorage FromDataType([CanBeNull] this DataTypeStorage currentValue, DataType newValue)
		{
			// Reusing the existing node when the values match keeps the same object in the model
			// and avoids creating a new one.
			if (currentValue != null && currentValue.ToDataType() == newValue)
				return currentValue;
			switch (newValue.Kind)
			{
				// New nodes are created with a null container.
				case DataTypeKind.Unknown: return new UnknownType(null);
				case DataTypeKind.Void: return new VoidType(null);
				case DataTypeKind.Empty: return new EmptyType(null);
				case DataTypeKind.Boolean: return new BooleanType(null);
				case DataTypeKind.Binary: return new BinaryType(null);
				// Range kinds become the plain node. For example, IntegerRange yields an
				// IntegerType, whose ToDataType returns DataType.Integer rather than the range.
				case DataTypeKind.Decimal:
				case DataTypeKind.DecimalRange: return new DecimalType(null);
				case DataTypeKind.Integer:
				case DataTypeKind.IntegerRange: return new IntegerType(null);
				case DataTypeKind.Float:
				case DataTypeKind.FloatRange: return new FloatType(null);
				case DataTypeKind.DateTime:
				case DataTypeKind.DateTimeRange: return new DateTimeType(null);
				case DataTypeKind.String: return new StringType(null);
				// Enumeration, object and list nodes copy the enumeration or entity identifier
				// from the new value.
				case DataTypeKind.Enumeration: return new EnumerationType(null, newValue.EnumerationId);
				case DataTypeKind.Object: return new ObjectType(null, newValue.EntityId);
				case DataTypeKind.List: return new ListType(null, newValue.EntityId);
				// Any kind not listed here throws ArgumentOutOfRangeException.
				default: throw new ArgumentOutOfRangeException();
			}
		}
	}
}
