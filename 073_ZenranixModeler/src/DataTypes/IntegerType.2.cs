/*
 * Stored model node for the integer data type. ToDataType always returns DataType.Integer, and
 * help links to the "data-types" page.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataTypes
{
	[ModelClass("DataTypes", nameof(IntegerType), SdkName = "DataTypes$IntegerType")]
	public sealed class IntegerType : DataTypeStorage
	{
		public override DataType ToDataType()
		{
			return DataType.Integer;
		}

		public IntegerType(IDocumentObject container) : base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "data-types";
		}
	}
}
