/*
 * Lists the types a typed template argument can have. Only DateTime and Integer carry display
 * descriptions.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Microflows
{
	public enum TypedTemplateArgumentType
	{
		Boolean = 0,
		[Description("Date and time")]
		DateTime = 1,
		Decimal = 2,
		[Description("Integer/Long")]
		Integer = 3,
		String = 4
	}
}
