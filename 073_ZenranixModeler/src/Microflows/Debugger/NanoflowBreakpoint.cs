/*
 * Debugger breakpoint on a nanoflow object, serialized with the nanoflow name and a condition.
 */
using Zenranix.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Microflows.Debugger
{
	public class NanoflowBreakpoint : DebuggerBreakpoint
	{
		public NanoflowBreakpoint(string nanoflowName, string objectID, JObject condition)
			: base(objectID)
		{
			NanoflowName = nanoflowName;
			Condition = condition;
		}

		[JsonProperty("nanoflow_name")]
		private string NanoflowName { [UsedImplicitly] get; set; }

		/// <summary>
		/// Unlike in the microflow breakpoint, the condition is a JSON object and is written as
		/// nested JSON, not as a string.
		/// </summary>
		[JsonProperty("condition")]
		private JObject Condition { [UsedImplicitly] get; set; }
	}
}
