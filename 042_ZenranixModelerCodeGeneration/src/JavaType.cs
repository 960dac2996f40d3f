namespace Zenranix.Modeler.CodeGeneration
{
	/// <summary>
	/// The Java types that generated code names (see JavaTypeNameUtil). The Java* members name the
	/// same classes as their short counterparts.
	/// </summary>
	public enum JavaType
	{
		String,
		Boolean,
		Integer,
		Long,
		Double,
		Float,
		BigDecimal,
		Decimal,
		Date,
		DateTime,
		Void,
		IZenranixObject,
		JavaString,
		JavaBoolean,
		JavaInt,
		JavaLong,
		JavaDouble,
		JavaBigDecimal,
		JavaDate
	}
}
