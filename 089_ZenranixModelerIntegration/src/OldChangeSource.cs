/*
 * Change mode with no data of its own; its stored type alone records it.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Rest", "ChangeSource")]
	public sealed class OldChangeSource : OldChangeMode
	{
		public OldChangeSource(OldPublishedODataResource container) : base(container) { }
	}
}
