/*
 * Stored model node for the string data type. ToDataType always returns DataType.String, and help
 * links to the "data-types" page.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataTypes
{
	[ModelClass("DataTypes", nameof(StringType), SdkName = "DataTypes$StringType")]
	public sealed class StringType : DataTypeStorage
	{
		public override DataType ToDataType()
		{
			return DataType.String;
		}

		public StringType(IDocumentObject container) : base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "data-types";
		}
	}
}
