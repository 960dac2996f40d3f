/*
 * Model type for float values, shown as "Float". ToDataType maps it to DataType.Float, and
 * MxTypeUtil.GetCaption marks it as deprecated.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
	[UIName("Float")]
	[ModelClass("CodeActions", "FloatType", SdkName = "CodeActions$FloatType", OldQualifiedNames = new[] { "JavaActions$FloatType" })]
	public sealed class FloatType : PrimitiveType
	{
		public override DataType ToDataType()
		{
			return DataType.Float;
		}

		public FloatType(IDocumentObject container) : base(container) { }
	}
}
