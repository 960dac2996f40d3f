/*
 * Turns one analytics event and its metadata into an Amazon Pinpoint EventsRequest. The request
 * holds a single batch for a custom-channel endpoint, which is identified by the user's OpenId.
 * That batch carries one event built from the event details plus a fixed set of session and
 * project attributes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using Amazon;
using Amazon.CognitoIdentity;
using Amazon.Pinpoint;
using Amazon.Pinpoint.Model;
using Amazon.Runtime;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Analytics.AWS
{
    static class PinpointHelpers
    {
        public static EventsRequest ToPinpointRequest(this AnalyticsEvent ev)
        {
            IApplicationEvent appEvent = ev.EventDetails;
            IMetadata meta = ev.Metadata;
            // A missing OpenId falls back to one shared placeholder, so every anonymous user
            // reports under the same endpoint address.
            var openId = meta.OpenId ?? "anonymous";

            var ep = new Amazon.Pinpoint.Model.PublicEndpoint
            {
                Address = openId,
                ChannelType = ChannelType.CUSTOM
            };
            // Metadata times are Unix seconds, and the "O" format turns them into ISO 8601
            // strings; for example, 0 becomes "1970-01-01T00:00:00.0000000+00:00".
            var sessionStart = DateTimeOffset.FromUnixTimeSeconds(meta.SessionStartTimeStamp);
            var eventTimestamp = DateTimeOffset.FromUnixTimeSeconds(meta.EventTimeStamp);
            string sessionStartTimestamp = sessionStart.ToString("O");
            string timestamp = eventTimestamp.ToString("O");

            // The indexer assignments run after copying the event's own dictionary, so they
            // overwrite any keys of the same name that it supplies.
            var e = new Amazon.Pinpoint.Model.Event
            {
                Session = new Session { Id = meta.SessionId, StartTimestamp = sessionStartTimestamp },
                EventType = appEvent.ApplicationEventType,
                AppTitle = "Zenranix Studio Pro",
                AppVersionCode = meta.ModelerVersion,
                Timestamp = timestamp,
                Attributes = new Dictionary<string, string>(appEvent.ToDictionary())
                {
                    ["event_name"] = appEvent.ApplicationEventType,
                    ["open_id"] = openId,
                    ["session_id"] = meta.SessionId,
                    ["session_start"] = sessionStartTimestamp,
                    ["application_version"] = meta.ModelerVersion,
                    ["timestamp"] = timestamp,
                    ["session_sequence"] = meta.SessionSequence.ToString(),
                    ["project_id"] = meta.ProjectId ?? "empty",
                    ["device_id"] = meta.DeviceId ?? "not specified",
                    ["isLocal"] = meta.LocalProject.ToString()
                }
            };

            // Events are keyed by event type, so this batch holds exactly one event.
            var batch = new EventsBatch
            {
                Endpoint = ep,
                Events = { [e.EventType] = e }
            };
			
			// The batch is keyed by the endpoint address, so each request carries one endpoint and
			// one event.
			return new EventsRequest
			{
			    BatchItem = { [ep.Address] = batch }
			};
        }
    }
}
