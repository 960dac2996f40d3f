/*
 * Stored model node for the float data type. ToDataType always returns DataType.Float, and help
 * links to the "data-types" page.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataTypes
{
	[ModelClass("DataTypes", nameof(FloatType), SdkName = "DataTypes$FloatType")]
	public sealed class FloatType : DataTypeStorage
	{
		public override DataType ToDataType()
		{
			return DataType.Float;
		}

		public FloatType(IDocumentObject container) : base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "data-types";
		}
	}
}
