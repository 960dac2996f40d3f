/*
 * Payload summarising consistency errors as a total count, per-type counts and an optional
 * sequence ID, all flattened to strings with the per-type map serialised as JSON.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Analytics.Events
{
    public class ConsistencyErrorStatusAnalyticsEvent : IAnalyticsEvent
    {
        /// <summary>
        /// Shared zero-error instance with an empty sequence ID and no per-type entries.
        /// </summary>
        public static readonly ConsistencyErrorStatusAnalyticsEvent Empty = new ConsistencyErrorStatusAnalyticsEvent(0, Guid.Empty, new Dictionary<string, int>());

        public string EventType => "CONSISTENCY_ERROR_STATUS";
        public IReadOnlyDictionary<string, int> ErrorStatus { get; }
        public int TotalErrors { get; }
        public Guid SequenceId { get; }

        /// <summary>
        /// Overload for callers with no per-type breakdown; it supplies an empty map.
        /// </summary>
        public ConsistencyErrorStatusAnalyticsEvent(int totalErrors, Guid sequenceId) : this(totalErrors, sequenceId, new Dictionary<string, int>())
        {
        }

        public ConsistencyErrorStatusAnalyticsEvent(int totalErrors, Guid sequenceId, IReadOnlyDictionary<string, int> errorStatus)
        {
            TotalErrors = totalErrors;
            ErrorStatus = errorStatus;
            SequenceId = sequenceId;
        }

        public Dictionary<string, string> ToDictionary()
        {
            // Json.NET writes the map as a JSON object, e.g. {"A":2,"B":1}, and an empty map as
            // {}.
            var serializedErrorStatus = JsonConvert.SerializeObject(ErrorStatus);
            // An empty sequence GUID is written as an empty string instead of its all-zero text
            // form.
            return new Dictionary<string, string>()
            {
                { "event_sequence_id", SequenceId != Guid.Empty ? SequenceId.ToString() : string.Empty },
                { "number_of_errors", TotalErrors.ToString() },
                { "error_types", serializedErrorStatus }
            };
        }
    }
}
