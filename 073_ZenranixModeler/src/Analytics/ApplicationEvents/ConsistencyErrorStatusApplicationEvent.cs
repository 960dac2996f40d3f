/*
 * Analytics event that carries a total error count, a count per error type and a sequence id, all
 * flattened into string values for the registry.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
  public class ConsistencyErrorStatusApplicationEvent : IApplicationEvent
  {
    /// <summary>
    /// Shared instance with zero errors, an empty sequence id and an empty map. Its ToDictionary
    /// yields an empty event_sequence_id and error_types "{}".
    /// </summary>
    public static readonly ConsistencyErrorStatusApplicationEvent Empty =
      new ConsistencyErrorStatusApplicationEvent(0, Guid.Empty, new Dictionary<string, int>());

    public ConsistencyErrorStatusApplicationEvent(int totalErrors, Guid sequenceId) : this(totalErrors, sequenceId,
      new Dictionary<string, int>())
    {
    }

    public ConsistencyErrorStatusApplicationEvent(int totalErrors, Guid sequenceId,
      IReadOnlyDictionary<string, int> errorStatus)
    {
      TotalErrors = totalErrors;
      ErrorStatus = errorStatus;
      SequenceId = sequenceId;
    }

    public IReadOnlyDictionary<string, int> ErrorStatus { get; }

    public int TotalErrors { get; }

    public Guid SequenceId { get; }

    public string ApplicationEventType => "CONSISTENCY_ERROR_STATUS";

    public Dictionary<string, string> ToDictionary()
    {
      // The whole per-type map becomes one JSON string, e.g. {"A":3,"B":1}.
      var errorTypesString = JsonConvert.SerializeObject(ErrorStatus);

      // Guid.Empty is sent as an empty string instead of its zero form, so an unset sequence id
      // reads as blank.
      return new Dictionary<string, string>
      {
        {"event_sequence_id", SequenceId != Guid.Empty ? SequenceId.ToString() : string.Empty},
        {"number_of_errors", TotalErrors.ToString()},
        {"error_types", errorTypesString}
      };
    }
  }
}
