/*
 * Converts a list of analytics events into a Pinpoint EventsRequest. Events are grouped by user,
 * each user becomes one custom-channel endpoint, and each event becomes a Pinpoint event. The
 * event carries session data, ISO timestamps and a flat attribute map made of the event's own
 * details plus fixed metadata keys.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Amazon.Pinpoint;
using Amazon.Pinpoint.Model;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;
using PinpointEvent = Amazon.Pinpoint.Model.Event;

namespace Zenranix.Modeler.Analytics.AWS
{
    public interface IPinpointRequestFactory
    {
        EventsRequest FromBatch(IEnumerable<AnalyticsEvent> events);
    }

    [Service]
    public class PinpointRequestFactory : IPinpointRequestFactory
    {
        public EventsRequest FromBatch(IEnumerable<AnalyticsEvent> events)
        {
            // Events with no OpenId share the "anonymous" key. For example, OpenIds "a", "a" and
            // null give two batch items keyed "a" and "anonymous".
            var eventsBatches = events
                .GroupBy(ev => ev.Metadata.OpenId ?? "anonymous");
            var eventsRequest = new EventsRequest();
            foreach (var eventsBatch in eventsBatches)
            {
                var userId = eventsBatch.Key;
                var endpoint = new PublicEndpoint
                {
                    Address = userId,
                    ChannelType = ChannelType.CUSTOM
                };
                // Each event is keyed by a new GUID, so two identical events still get distinct
                // dictionary keys.
                var batchEvents = eventsBatch
                    .Select(ev => CreateEventModel(ev, userId))
                    .ToDictionary(_ => Guid.NewGuid().ToString());
                var eventModel = new EventsBatch {
                    Endpoint = endpoint,
                    Events = batchEvents
                };
                // GroupBy keys are distinct, so Add never meets a duplicate address here.
                eventsRequest.BatchItem.Add(endpoint.Address, eventModel);
            }
            return eventsRequest;
        }

        static PinpointEvent CreateEventModel(AnalyticsEvent ev, string userId)
        {
            var metadata = ev.Metadata;
            var eventDetails = ev.EventDetails;
            // The timestamps are read as Unix seconds. A value of 0 becomes
            // "1970-01-01T00:00:00.0000000+00:00" under the round-trip "O" format.
            var sessionStartTimeStamp = DateTimeOffset.FromUnixTimeSeconds(metadata.SessionStartTimeStamp);
            var eventTimeStamp = DateTimeOffset.FromUnixTimeSeconds(metadata.EventTimeStamp);
            var sessionStart = sessionStartTimeStamp.ToString("O");
            var timestamp = eventTimeStamp.ToString("O");
            // Invariant culture keeps upper-casing the same on any machine locale.
            var eventType = eventDetails.EventType.ToUpper(CultureInfo.InvariantCulture);

            // The event's own details are copied first. The indexer entries that follow overwrite
            // any detail that has the same key.
            var attributes = new Dictionary<string, string>(eventDetails.ToDictionary())
            {
                ["event_name"] = eventType,
                ["open_id"] = userId,
                ["session_id"] = metadata.SessionId,
                ["session_start"] = sessionStart,
                ["application_version"] = metadata.ModelerVersion,
                ["timestamp"] = timestamp,
                ["session_sequence"] = metadata.SessionSequence.ToString(),
                ["project_id"] = metadata.SprintrProjectId ?? "empty",
                ["device_id"] = metadata.ProductId ?? "not specified",
                ["isLocal"] = metadata.IsLocalProject.ToString(),
            };
            return new PinpointEvent
            {
                Session = new Session
                {
                    Id = metadata.SessionId,
                    StartTimestamp = sessionStart
                },
                EventType = eventType,
                AppTitle = "Zenranix Studio Pro",
                AppVersionCode = metadata.ModelerVersion,
                Timestamp = timestamp,
                Attributes = attributes
            };
        }
    }
}
