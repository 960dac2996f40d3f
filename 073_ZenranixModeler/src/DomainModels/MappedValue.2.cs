/*
 * Abstract value type whose subclasses each supply a remote name through GetRemoteName.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "MappedValue",
		SdkName = "DomainModels$MappedValue")]
	public abstract class MappedValue : ValueType
	{
		protected MappedValue(Attr container)
			: base(container)
		{
		}

		public abstract string GetRemoteName();
	}
}
