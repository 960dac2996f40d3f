/*
 * Maps the Boolean parameter type of a code action to the modeler's Boolean data type. The
 * constructor only attaches the object to its container.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
	[UIName("Boolean")]
	[ModelClass("CodeActions", "BooleanType", SdkName = "CodeActions$BooleanType", OldQualifiedNames = new[] { "JavaActions$BooleanType" })]
	public sealed class BooleanType : PrimitiveType
	{
		public override DataType ToDataType()
		{
			return DataType.Boolean;
		}

		public BooleanType(IDocumentObject container) : base(container) { }
	}
}
