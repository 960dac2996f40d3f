/*
 * Abstract entity source for view entities; each read of Capabilities builds a new
 * ViewEntityCapabilities for this source instead of caching one.
 */
using Zenranix.Modeler.DomainModels.Capabilities;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "ViewEntitySource", SdkName="DomainModels$ViewEntitySource")]
	public abstract class ViewEntitySource : EntitySource
	{
		public override IEntityCapabilities Capabilities
		{
			get
			{
				return new ViewEntityCapabilities(this);
			}
		}
		
		protected ViewEntitySource(IEntity container) : base(container)
		{
		}
	}
}
