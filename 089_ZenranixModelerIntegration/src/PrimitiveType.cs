/*
 * Primitive value types; Unknown is value 0, so default(PrimitiveType) is Unknown.
 */
namespace Zenranix.Modeler.Integration
{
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
}
