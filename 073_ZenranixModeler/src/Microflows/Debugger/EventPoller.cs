/*
 * Long-polls the debugger runtime and raises what it receives as .NET events. Start aborts any
 * request in flight and begins a chain: each response is dispatched event by event and then,
 * unless a stop or takeover event arrived, triggers the next poll. Stop aborts the current request
 * and disables the chain. The lock on the instance guards the current request and the enabled
 * flag, which the response callback reads when it reschedules.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Text;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Microflows.Debugger
{
	class EventPoller
	{
		private const string POLL_EVENTS_ACTION_NAME = "poll_events";

		private readonly DebuggerClient client;
		private HttpWebRequest pollingRequest;
		/// <summary>
		/// Only a forced start sets this flag. While it is false, the callback's restart does
		/// nothing, which is how Stop breaks the chain.
		/// </summary>
		private bool pollingEnabled = false;
		private readonly JsonSerializerSettings dontParseDateSettings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

		public event Action<TerminateDebugSessionEvent> TerminateDebugSessionEventReceived;
		public event Action<DebugEvent> DebugEventReceived;
		public event Action<DisconnectedType, Exception> Disconnected;

		public EventPoller(DebuggerClient client)
		{
			this.client = client;
		}

		public void Start()
		{
			StopPolling();
			StartPolling(true);
		}

		public void Stop()
		{
			StopPolling();
		}

		private void StartPolling(bool forceStart)
		{
			lock (this)
			{
				if (forceStart)
					pollingEnabled = true;
				if (pollingEnabled)
					pollingRequest = PollEvents();
			}
		}

		private void StopPolling()
		{
			lock (this)
			{
				if (pollingRequest != null)
					pollingRequest.Abort();
				pollingRequest = null;
				pollingEnabled = false;
			}
		}

		private HttpWebRequest PollEvents()
		{
			DebuggerRequest request = client.CreateRequest(POLL_EVENTS_ACTION_NAME);

			byte[] requestBytes = Encoding.UTF8.GetBytes(request.ToJson());
			HttpWebRequest httpRequest = request.CreateHttpRequest(requestBytes.Length, 100000);

			HttpUtil.DoRequestAsync(httpRequest,
				requestStream => requestStream.Write(requestBytes, 0, requestBytes.Length),
				response =>
				{
					DebuggerResponse debuggerResponse = new DebuggerResponse(POLL_EVENTS_ACTION_NAME, HttpUtil.GetResponseText(response));
					PollEventsResult result = debuggerResponse.ResultAs<PollEventsResult>();

					bool debuggingStopped = false;
					foreach (JObject eventObj in result.Events)
						debuggingStopped |= ProcessEvent(eventObj);

					// StartPolling(false) continues only while polling is still enabled, so a Stop
					// during the request ends the chain.
					if (!debuggingStopped) StartPolling(false);
				},
				e => Disconnected?.Invoke(DisconnectedType.Exception, e)
					);
			return httpRequest;
		}

		[UsedImplicitly]
		private class PollEventsResult
		{
			private readonly List<JObject> events = new List<JObject>();

			[JsonProperty("events")]
			public IEnumerable<JObject> Events => events;
		}

		/// <summary>
		/// Returns true when the event ends debugging, so the caller stops polling. An unknown
		/// event type throws.
		/// </summary>
		private bool ProcessEvent(JObject eventObj)
		{
			string type = (string)eventObj["type"];
			switch (type)
			{
				case "paused_microflow":
					// Only the data part is deserialized, with date parsing off so that date
					// strings stay exactly as the runtime sent them.
					DebugEventReceived?.Invoke(JsonConvert.DeserializeObject<DebugEvent>(eventObj["data"].ToString(), dontParseDateSettings));
					break;
				case "terminate_session":
					// The whole object is passed here because TerminateDebugSessionEvent reads the
					// ids from its own data property.
					TerminateDebugSessionEventReceived?.Invoke(JsonConvert.DeserializeObject<TerminateDebugSessionEvent>(eventObj.ToString()));
					break;
				case "stop_debugging":
					Disconnected?.Invoke(DisconnectedType.Silent, null);
					return true;
				case "session_takeover":
					Disconnected?.Invoke(DisconnectedType.SessionTakeover, null);
					return true;
				default:
					throw new ArgumentOutOfRangeException();
			}
			return false;
		}
	}
}
