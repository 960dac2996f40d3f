/*
 * Carries one batch of consistency error counts: the total error count, a sequence id tying
 * together the events from one report, and a map from error code to count.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Analytics.Events
{
    public class ConsistencyErrorStatusApplicationEvent : IApplicationEvent
    {

        /// <summary>
        /// Shared instance for the no-errors case; its Guid.Empty id is sent as an empty string.
        /// </summary>
        public static readonly ConsistencyErrorStatusApplicationEvent Empty =
            new ConsistencyErrorStatusApplicationEvent(0, Guid.Empty, new Dictionary<string, int>());

        public string ApplicationEventType => "CONSISTENCY_ERROR_STATUS";

        public IReadOnlyDictionary<string, int> ErrorStatus { get; }
        public int TotalErrors { get; }
        public Guid SequenceId { get;  }

        /// <summary>
        /// Used when no error carries a code; the map is empty and serializes as {}.
        /// </summary>
        public ConsistencyErrorStatusApplicationEvent(int totalErrors, Guid sequenceId) : this(totalErrors, sequenceId, new Dictionary<string, int>())
        {
        }

        public ConsistencyErrorStatusApplicationEvent(int totalErrors, Guid sequenceId, IReadOnlyDictionary<string, int> errorStatus)
        {
            TotalErrors = totalErrors;
            ErrorStatus = errorStatus;
            SequenceId = sequenceId;
        }

        public Dictionary<string, string> ToDictionary()
        {
            // The code map is sent as one JSON string, for example {"A":3,"B":1}.
            var errorsAsJson = JsonConvert.SerializeObject(ErrorStatus);
            return new Dictionary<string, string>
            {
                ["event_sequence_id"] = SequenceId == Guid.Empty ? String.Empty : SequenceId.ToString(),
                ["number_of_errors"] = TotalErrors.ToString(),
                ["error_types"] = errorsAsJson
            };
        }
    }
}
