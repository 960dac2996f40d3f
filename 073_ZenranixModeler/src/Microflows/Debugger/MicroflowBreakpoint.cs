/*
 * Debugger breakpoint on a microflow object, serialized with the microflow name and a condition
 * string.
 */
using Zenranix.Common;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Microflows.Debugger
{
	public class MicroflowBreakpoint : DebuggerBreakpoint
	{
		public MicroflowBreakpoint(string microflowName, string objectID, string condition)
			: base(objectID)
		{
			MicroflowName = microflowName;
			Condition = condition;
		}

		/// <summary>
		/// Json.NET still writes these private properties because they carry the JsonProperty
		/// attribute.
		/// </summary>
		[JsonProperty("microflow_name")]
		private string MicroflowName { [UsedImplicitly] get; set; }

		[JsonProperty("condition")]
		private string Condition { [UsedImplicitly] get; set; }
	}
}
