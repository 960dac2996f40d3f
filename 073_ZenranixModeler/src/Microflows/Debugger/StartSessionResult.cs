/*
 * Deserialized reply to starting a debug session: the session token, the runtime version, the
 * project id and the flows already paused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Microflows.Debugger
{
	[UsedImplicitly]
	class StartSessionResult : IStartSessionResult
	{
		private readonly List<DebugEvent> pausedMicroflows = new List<DebugEvent>();

		[JsonProperty("session_token")]
		internal string SessionToken { get; [UsedImplicitly] set; }

		[JsonProperty("runtime_version")]
		public string RuntimeVersion { get; [UsedImplicitly] private set; }

		[JsonProperty("project_id")]
		private string ProjectIdText { get; [UsedImplicitly] set; }

		[JsonIgnore]
		public Guid ProjectId => new Guid(ProjectIdText);

		[JsonProperty("paused_microflows")]
		public List<DebugEvent> PausedMicroflows => pausedMicroflows;

		[JsonIgnore]
		IList<IDebugEvent> IStartSessionResult.PausedMicroflows => pausedMicroflows.ToList<IDebugEvent>();
	}
}
