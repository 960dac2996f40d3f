/*
 * Common base for the fixed scalar types. None of them depends on a type parameter, so
 * GetTypeParameter returns null for every one.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.JavaActions
{
	[ModelClassAttribute("JavaActions", "PrimitiveType")]
	public abstract class PrimitiveType: MxType
	{
		public override TypeParameter GetTypeParameter()
		{
			return null;
		}

		protected PrimitiveType(IDocumentObject container): base(container)
		{
		}
	}
}
