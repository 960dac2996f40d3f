/*
 * Stored model node for the boolean data type. ToDataType always returns DataType.Boolean, and
 * help links to the "data-types" page.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataTypes
{
	[ModelClass(Module.DataTypes, nameof(BooleanType), SdkName = "DataTypes$BooleanType")]
	public sealed class BooleanType : DataTypeStorage
	{
		public override DataType ToDataType()
		{
			return DataType.Boolean;
		}

		public BooleanType(IDocumentObject container) : base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "data-types";
		}
	}
}
