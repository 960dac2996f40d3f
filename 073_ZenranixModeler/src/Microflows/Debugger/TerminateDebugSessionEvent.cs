/*
 * Terminate-session event that carries a list of debug ids taken from its data property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Microflows.Debugger
{
	[UsedImplicitly]
	class TerminateDebugSessionEvent
	{
		[JsonProperty("data")]
		private string[] DebugIdText { get; set; }

		[JsonIgnore]
		public IEnumerable<Guid> DebugIds => DebugIdText.Select(Guid.Parse);
	}
}
