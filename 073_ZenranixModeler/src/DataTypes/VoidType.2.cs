/*
 * Stored model node for the void data type. ToDataType always returns DataType.Void, and help
 * links to the "data-types" page.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataTypes
{
	[ModelClass("DataTypes", nameof(VoidType), SdkName = "DataTypes$VoidType")]
	public sealed class VoidType : DataTypeStorage
	{
		public override DataType ToDataType()
		{
			return DataType.Void;
		}

		public VoidType(IDocumentObject container) : base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "data-types";
		}
	}
}
