/*
 * Deserialized debugger reply that holds a single object under the "object" key.
 */
using Zenranix.Common;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Microflows.Debugger
{
	[UsedImplicitly]
	public class GetObjectResult
	{
		[JsonProperty("object")]
		public DebuggerObject Object { get; [UsedImplicitly] private set; }
	}
}
