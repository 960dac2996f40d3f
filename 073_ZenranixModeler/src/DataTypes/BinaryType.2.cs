/*
 * Stored model node for the binary data type. ToDataType always returns DataType.Binary, and help
 * links to the "data-types" page.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataTypes
{
	[ModelClass(Module.DataTypes, nameof(BinaryType), SdkName = "DataTypes$BinaryType")]
	public sealed class BinaryType : DataTypeStorage
	{
		public override DataType ToDataType()
		{
			return DataType.Binary;
		}

		public BinaryType(IDocumentObject container) : base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "data-types";
		}
	}
}
