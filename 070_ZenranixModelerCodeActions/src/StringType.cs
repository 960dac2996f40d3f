/*
 * The code action type for text values: it always maps to DataType.String, and its container
 * defaults to null.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
	[UINameAttribute("String")]
	[ModelClass("CodeActions", "StringType", SdkName = "CodeActions$StringType", OldQualifiedNames = new [] {"JavaActions$StringType"})]
	public sealed class StringType : PrimitiveType
	{
		public override DataType ToDataType()
		{
			return DataType.String;
		}

		public StringType(IDocumentObject container = null) : base(container)
		{
		}
	}
}
