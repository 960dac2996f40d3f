/*
 * Model type for decimal values, shown in the UI as "Decimal". ToDataType maps it to
 * DataType.Decimal, and it is registered under both listed qualified names.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
	[UIName("Decimal")]
	[ModelClass("CodeActions", "DecimalType", SdkName = "CodeActions$DecimalType", OldQualifiedNames = new[] { "JavaActions$DecimalType" })]
	public sealed class DecimalType : PrimitiveType
	{
		public override DataType ToDataType()
		{
			return DataType.Decimal;
		}

		public DecimalType(IDocumentObject container) : base(container)
		{
		}
	}
}
