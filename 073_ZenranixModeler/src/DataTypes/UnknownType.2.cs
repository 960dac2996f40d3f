/*
 * Stored model node for the unknown data type. ToDataType always returns DataType.Unknown, and
 * help links to the "data-types" page.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataTypes
{
	[ModelClass("DataTypes", nameof(UnknownType), SdkName = "DataTypes$UnknownType")]
	public sealed class UnknownType : DataTypeStorage
	{
		public override DataType ToDataType()
		{
			return DataType.Unknown;
		}

		public UnknownType(IDocumentObject container) : base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "data-types";
		}
	}
}
