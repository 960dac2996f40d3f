/*
 * Stored model node for the decimal data type. ToDataType always returns DataType.Decimal, and
 * help links to the "data-types" page.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataTypes
{
	[ModelClass("DataTypes", nameof(DecimalType), SdkName = "DataTypes$DecimalType")]
	public sealed class DecimalType : DataTypeStorage
	{
		public override DataType ToDataType()
		{
			return DataType.Decimal;
		}

		public DecimalType(IDocumentObject container) : base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "data-types";
		}
	}
}
