/*
 * Maps a DataType to the matching MxType by its kind. Enumeration, object and list types carry the
 * id they point to, and a list becomes a ListType of a concrete entity type.
 */
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.JavaActions.Conversions
{
	public static class DataTypeUtil
	{
		/// <summary>
		/// Any kind not listed, such as Binary, falls through to BooleanType.
		/// </summary>
		public static MxType ToMxType(this DataType dataType) => dataType.Kind switch
		{
			DataTypeKind.Boolean => new BooleanType(null),
			DataTypeKind.Decimal => new DecimalType(null),
			DataTypeKind.Integer => new IntegerType(null),
			DataTypeKind.Float => new FloatType(null),
			DataTypeKind.DateTime => new DateTimeType(null),
			DataTypeKind.String => new StringType(),
			DataTypeKind.Enumeration => new EnumerationType(null, dataType.EnumerationId),
			DataTypeKind.Object => new ConcreteEntityType(null, dataType.EntityId),
			DataTypeKind.List => new ListType(null, new ConcreteEntityType(null, dataType.EntityId)),
			_ => new BooleanType(null),
		};
	}
}
