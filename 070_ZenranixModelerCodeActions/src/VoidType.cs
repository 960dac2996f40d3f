/*
 * The "Nothing" code action type, used where no value is produced; it always maps to
 * DataType.Void.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
	[UINameAttribute("Nothing")]
	[ModelClass("CodeActions", "VoidType", SdkName = "CodeActions$VoidType")]
	public sealed class VoidType : PrimitiveType
	{
		public override DataType ToDataType()
		{
			return DataType.Void;
		}

		public VoidType(IDocumentObject container) : base(container)
		{
		}
	}
}
