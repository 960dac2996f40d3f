/*
 * Holds one debugger event read from JSON: its debug ID, the microflow and object it refers to,
 * and the variables at that point. IDs arrive as text and are turned into Guid values on each
 * read, so malformed or missing text throws when the property is read, not when the JSON is
 * parsed. GetVariables converts each raw variable through DebuggerClient.ConvertValue and orders
 * the results by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Microflows.Debugger
{
	[UsedImplicitly]
	internal class DebugEvent : IDebugEvent
	{
		public DebugEvent()
		{
			// Starts empty, so GetVariables yields nothing when the JSON carries no variables.
			Variables = new Dictionary<string, JObject>();
		}

		[JsonProperty("debug_id"), UsedImplicitly]
		private string DebugIdText { get; set; }

		[JsonIgnore]
		public Guid DebugId
		{
			get { return new Guid(DebugIdText); }
		}

		[JsonProperty("microflow_id"), UsedImplicitly]
		private string MicroflowIdText { get; set; }

		[JsonIgnore]
		public Guid MicroflowID
		{
			get { return new Guid(MicroflowIdText); }
		}

		[JsonProperty("microflow_name"), UsedImplicitly]
		public string MicroflowName { get; private set; }

		[JsonProperty("object_id"), UsedImplicitly]
		private string MicroflowObjectIdText { get; set; }

		[JsonIgnore]
		public Guid MicroflowObjectID
		{
			get { return new Guid(MicroflowObjectIdText); }
		}

		[JsonProperty("object_name"), UsedImplicitly]
		public string MicroflowObjectName { get; private set; }

		[JsonProperty("variables")]
		private Dictionary<string, JObject> Variables { get; set; }

		public IEnumerable<DebuggerValue> GetVariables()
		{
			return Variables.Select(pair => DebuggerClient.ConvertValue(pair.Key, pair.Value, false))
				.OrderBy(v => v.Name);
		}
	}
}
