/*
 * Holds a debugger reply to a breakpoint request, read from the JSON fields success and message,
 * which default to false and an empty string.
 */
using Zenranix.Common;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Microflows.Debugger
{
	[UsedImplicitly]
	public class BreakpointResult
	{
		public BreakpointResult()
		{
			Success = false;
			Message = "";
		}

		[JsonProperty("success")]
		public bool Success { get; private set; }

		[JsonProperty("message")]
		public string Message { get; private set; }
	}
}
