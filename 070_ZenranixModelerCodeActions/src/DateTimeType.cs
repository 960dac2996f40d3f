/*
 * Model type for date-and-time values, shown in the UI as "Date and time". ToDataType maps it to
 * DataType.DateTime, and it is registered under both listed qualified names.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
	[UIName("Date and time")]
	[ModelClass("CodeActions", "DateTimeType", SdkName = "CodeActions$DateTimeType", OldQualifiedNames = new[] { "JavaActions$DateTimeType" })]
	public sealed class DateTimeType : PrimitiveType
	{
		public override DataType ToDataType()
		{
			return DataType.DateTime;
		}

		public DateTimeType(IDocumentObject container) : base(container) { }
	}
}
