/*
 * Model type labelled "Integer/Long" in the UI, although ToDataType maps it only to
 * DataType.Integer. It is registered under both listed qualified names.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.CodeActions
{
	[UIName("Integer/Long")]
	[ModelClass("CodeActions", "IntegerType", SdkName = "CodeActions$IntegerType", OldQualifiedNames = new[] { "JavaActions$IntegerType" })]
	public sealed class IntegerType : PrimitiveType
	{
		public override DataType ToDataType()
		{
			return DataType.Integer;
		}

		public IntegerType(IDocumentObject container) : base(container) { }
	}
}
