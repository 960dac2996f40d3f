/*
 * Change mode with no data of its own; its stored type alone records the mode.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Rest", "ChangeNotSupported")]
	public sealed class OldChangeNotSupported : OldChangeMode
	{
		public OldChangeNotSupported(OldPublishedODataResource container) : base(container) { }
	}
}
