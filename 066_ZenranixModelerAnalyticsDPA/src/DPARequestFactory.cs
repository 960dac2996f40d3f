/*
 * Maps each high-volume analytics event to a flat dictionary for DPA, one dictionary per event, in
 * input order. Each dictionary starts from the event details' own key-value pairs. The common
 * metadata fields are then set through the indexer, so they overwrite any detail entry with the
 * same key.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Zenranix.Modeler.Analytics.DPA
{
    [Service]
    public class DPARequestFactory: IDPARequestFactory
    {
        //this will be used to convert event timestamp from seconds to milliseconds; DPA requires the currently set event_timestamp to be milliseconds
        private const int MILLISECONDS_PER_SECOND = 1000;

        public List<Dictionary<string, object>> FromBatch(IEnumerable<HighVolumeAnalyticsEvent> events)
        {
            var requestBody = new List<Dictionary<string, object>>();

            foreach (var ev in events)
            {
                // Events with a null OpenId are sent under the user id "anonymous".
                var userId = ev.Metadata.OpenId ?? "anonymous";
                var eventModel = CreateEventModel(ev, userId);
                requestBody.Add(eventModel);
            }

            return requestBody;
        }

        private static Dictionary<string, object> CreateEventModel(HighVolumeAnalyticsEvent ev, string userId)
        {
            var metadata = ev.Metadata;
            var eventAttributes = ev.EventDetails;
            // Upper-cased with the invariant culture so the result does not depend on the machine
            // locale, e.g. "save" becomes "SAVE".
            var eventTypeTransformedToCapitalised = eventAttributes.EventType.ToUpper(CultureInfo.InvariantCulture);
            // Both timestamps are scaled from seconds to milliseconds, e.g. 5 becomes 5000. A null
            // project id is sent as "empty".
            return new Dictionary<string, object>(eventAttributes.ToDictionary())
            {
                ["event_name"] = eventTypeTransformedToCapitalised,
                ["open_id"] = userId,
                ["session_id"] = metadata.SessionId,
                ["session_start"] = metadata.SessionStartTimeStamp * MILLISECONDS_PER_SECOND,
                ["application_version"] = metadata.ModelerVersion,
                ["session_sequence"] = metadata.SessionSequence,
                ["project_id"] = metadata.SprintrProjectId ?? "empty",
                ["isLocal"] = metadata.IsLocalProject,
                ["event_timestamp"] = metadata.EventTimeStamp * MILLISECONDS_PER_SECOND
            };
        }
    }
}
