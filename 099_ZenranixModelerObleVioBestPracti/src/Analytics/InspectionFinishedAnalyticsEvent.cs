/*
 * Summary event for one finished inspection, flattened into string key–value pairs. The caller
 * sets the identifiers, timing, run kind and per-practice counts. SetExceptionDuringInspection
 * records a failure and marks the run as partial. ToDictionary adds the exception fields only when
 * an exception was recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Newtonsoft.Json;
using static Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.BestPracticeBotRunCompleteOrPartial;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Analytics;

internal class InspectionFinishedAnalyticsEvent : IAnalyticsEvent
{
    /// <summary>
    /// The timestamp is held in seconds but reported in milliseconds, so 12 seconds becomes
    /// "12000".
    /// </summary>
    private const int MILLISECONDS_PER_SECOND = 1_000;

    /// <summary>
    /// Stays empty unless SetExceptionDuringInspection is called; its presence alone makes the
    /// inspection partial.
    /// </summary>
    Option<Exception> exceptionDuringInspection = Option.None;
    private IEnumerable<string>? failingBestPracticeCodes;

    public Guid InspectionId { get; set; }
    public long PayloadTimestampUtcSeconds { get; set; }
    public long Duration { get; set; }
    public string EventType => "PERFORMANCE_BOT_INSPECTION_FINISHED";

    /// <summary>
    /// The codes are read only when an exception is present, so they should be passed with it. The
    /// call also overwrites any CompleteOrPartial value set earlier.
    /// </summary>
    public void SetExceptionDuringInspection(Exception exception, IEnumerable<string>? bestPracticeCodes)
    {
        exceptionDuringInspection = exception;
        failingBestPracticeCodes = bestPracticeCodes;
        CompleteOrPartial = Partial_ExceptionEncountered;
    }

    public BestPracticeBotRunKind RunKind { get; set; }
    public BestPracticeBotRunCompleteOrPartial CompleteOrPartial { get; set; }
    /// <summary>
    /// Must be assigned before ToDictionary, which serializes this list and sums it.
    /// </summary>
    public List<BestPracticeBotBestPracticeCount> BestPracticeCountList { get; set; } = null!;
    /// <summary>
    /// Partial when the reason is anything other than Complete, or when an exception was recorded,
    /// even if the reason was later set back to Complete.
    /// </summary>
    private bool IsPartialInspection => CompleteOrPartial != Complete || exceptionDuringInspection.HasValue;

    public Dictionary<string, string> ToDictionary()
    {
        Dictionary<string, string> dict = new()
        {
            ["pb_inspection_id"] = InspectionId.ToString(),
            ["pb_payload_timestamp"] = (PayloadTimestampUtcSeconds * MILLISECONDS_PER_SECOND).ToString(),
            ["pb_duration"] = Duration.ToString(),
            ["pb_is_partial_inspection"] = IsPartialInspection ? "true" : "false",
            ["pb_partial_inspection_reason"] = CompleteOrPartial.ToString(),
            ["pb_run_kind"] = RunKind.ToString(),
            ["bp_counts"] = JsonConvert.SerializeObject(BestPracticeCountList),
            ["bp_total_count"] = BestPracticeCountList.Sum(p => p.Count).ToString()
        };

        if (exceptionDuringInspection.HasValue)
        {
            dict["exception_message"] = exceptionDuringInspection.Value.Message;
            // A stack trace can be null when an exception was created but never thrown. In that
            // case the text falls back to the string form of the stored option.
            var stackTrace = exceptionDuringInspection.Value.StackTrace ?? exceptionDuringInspection.ToString()!;
            dict["exception_stacktrace"] = stackTrace;
            dict["exception_stacktrace_hash"] = stackTrace.GetHashCode().ToString();

            // Joined with commas, so codes ["A","B"] become "A,B".
            var bp = string.Join(",", failingBestPracticeCodes!);
            dict["exception_best_practice_codes"] = bp;
        }

        return dict;
    }
}
