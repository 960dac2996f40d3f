/*
 * Read mode with no data of its own; its stored type alone records it.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Rest", "ReadSource")]
	public sealed class OldReadSource : OldReadMode
	{
		public OldReadSource(OldPublishedODataResource container) : base(container) { }
	}
}
