/*
 * Abstract mapped value that exposes a read-only DefaultValue, supplied by each subclass through
 * GetDefaultValue and retained for export only.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "CachedMappedValue",
		SdkName = "DomainModels$CachedMappedValue")]
	public abstract class CachedMappedValue : MappedValue
	{
		protected CachedMappedValue(Attr container)
			: base(container)
		{
		}

		[ModelProperty("DefaultValue", RetentionType.Export, SdkName = "defaultValue")]
		private string DefaultValue
		{
			get { return GetDefaultValue(); }
		}

		protected abstract string GetDefaultValue();

	}
}
