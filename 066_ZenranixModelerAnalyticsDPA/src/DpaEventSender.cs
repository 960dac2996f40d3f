/*
 * Turns analytics events into flat attribute dictionaries and posts them through the client in
 * size-limited chunks. The public SendEvents serializes each event to measure it and skips events
 * at or above the per-event limit. It starts a new request whenever adding an event would go over
 * the per-request limit. The private overload serializes one chunk as a JSON array and sends it.
 * Chunks go out one after another, each awaited before the next.
 */
using Zenranix.Modeler.Analytics.DPA.ProService;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace Zenranix.Modeler.Analytics.DPA
{
    [Service]
    public class DpaEventSender : IDpaEventSender
    {
        private IDPAClient client;
        private IAnalyticsDPASettingsProvider settingsProvider;

        public DpaEventSender(IDPAClient client, IAnalyticsDPASettingsProvider settingsProvider)
        {
            this.client = client;
            this.settingsProvider = settingsProvider;
        }

        public int ActiveRequestCount => client.ActiveRequestCount;

        public async Task<string> SendEvents(IList<AnalyticsEvent> analyticsEvents)
        {
            var lastResult = string.Empty;
            var totalRequestSize = 0;
            var eventsAttributes = new List<IDictionary<string, object>>();

            foreach (var analyticsEvent in analyticsEvents)
            {
                var eventAttributes = GetAttributes(analyticsEvent);
                var eventContent = JsonConvert.SerializeObject(eventAttributes);
                var eventSize = AnalyticsEventContentUtil.GetContentSizeInBytes(eventContent);

                // Oversized events are dropped silently; with the current 1 MiB limit, an event of
                // exactly 1048576 bytes is skipped.
                if (eventSize >= settingsProvider.EventMaxSizeInBytes)
                {
                    continue;
                }

                // With a 9 MiB limit, 8.5 MiB already gathered and a 0.7 MiB event, the 8.5 MiB
                // chunk is sent and the new chunk starts with the 0.7 MiB event. Because the
                // per-event limit is below the per-request limit, this never sends an empty chunk.
                if (totalRequestSize + eventSize > settingsProvider.RequestMaxSizeInBytes)
                {
                    lastResult = await SendEvents(eventsAttributes);

                    totalRequestSize = 0;
                    eventsAttributes.Clear();
                }

                totalRequestSize += eventSize;
                eventsAttributes.Add(eventAttributes);
            }

            if (eventsAttributes.Any())
            {
                return await SendEvents(eventsAttributes);
            }

            // A flush is always followed by an Add, so this line is reached only when no event was
            // kept, and the result is an empty string.
            return lastResult;
        }

        /// <summary>
        /// The event type is upper-cased with the invariant culture, and the event details are
        /// nested as a JSON string.
        /// </summary>
        public Dictionary<string, object> GetAttributes(AnalyticsEvent analyticsEvent)
        {
            var metadata = analyticsEvent.Metadata;
            var eventDetails = analyticsEvent.EventDetails;
            var eventData = eventDetails.ToDictionary();
            // Empty details give null rather than the string "{}".
            var eventDataJsonString = eventData.Any() ? JsonConvert.SerializeObject(eventData) : null;
            var attributes = new Dictionary<string, object>
            {
                ["event_name"] = eventDetails.EventType.ToUpper(CultureInfo.InvariantCulture),
                ["application_version"] = metadata.ModelerVersion,
                ["timestamp"] = metadata.EventTimeStamp,
                ["open_id"] = metadata.OpenId,
                ["product_id"] = metadata.ProductId,
                ["sprintr_project_id"] = metadata.SprintrProjectId,
                ["storage_project_id"] = metadata.StorageProjectId,
                ["is_local_project"] = metadata.IsLocalProject,
                ["session_id"] = metadata.SessionId,
                ["session_start"] = metadata.SessionStartTimeStamp,
                ["session_sequence"] = metadata.SessionSequence,
                ["event_data"] = eventDataJsonString,
            };

            return attributes;
        }

        private Task<string> SendEvents(List<IDictionary<string, object>> attributes)
        {
            var content = JsonConvert.SerializeObject(attributes);
            return client.SendAnalytics(content);
        }
    }
}
