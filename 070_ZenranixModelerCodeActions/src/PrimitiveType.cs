/*
 * Base for primitive code action types; none of them is tied to a type parameter, so
 * GetTypeParameter returns null.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.CodeActions
{
	[ModelClass("CodeActions", "PrimitiveType", SdkName = "CodeActions$PrimitiveType", OldQualifiedNames = new [] {"JavaActions$PrimitiveType"})]
	public abstract class PrimitiveType : MxType
	{
		public override TypeParameter GetTypeParameter()
		{
			return null;
		}

		protected PrimitiveType(IDocumentObject container)
			: base(container)
		{
		}
	}
}
