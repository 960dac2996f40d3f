/*
 * Stored model node for the empty data type. ToDataType always returns DataType.Empty, and help
 * links to the "data-types" page.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataTypes
{
	[ModelClass("DataTypes", nameof(EmptyType), SdkName = "DataTypes$EmptyType")]
	public sealed class EmptyType : DataTypeStorage
	{
		public override DataType ToDataType()
		{
			return DataType.Empty;
		}

		public EmptyType(IDocumentObject container) : base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "data-types";
		}
	}
}
