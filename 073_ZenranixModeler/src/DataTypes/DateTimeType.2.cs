/*
 * Stored model node for the date-time data type. ToDataType always returns DataType.DateTime, and
 * help links to the "data-types" page.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataTypes
{
	[ModelClass("DataTypes", nameof(DateTimeType), SdkName = "DataTypes$DateTimeType")]
	public sealed class DateTimeType : DataTypeStorage
	{
		public override DataType ToDataType()
		{
			return DataType.DateTime;
		}

		public DateTimeType(IDocumentObject container) : base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "data-types";
		}
	}
}
