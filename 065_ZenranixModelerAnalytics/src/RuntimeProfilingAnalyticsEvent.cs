/*
 * Builds the runtime profiling fields once in the constructor and returns that same dictionary
 * from each ToDictionary call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Analytics;

public class RuntimeProfilingAnalyticsEvent :
	IAnalyticsEvent
{
	private readonly Dictionary<string, string?> dictionary;

	public RuntimeProfilingAnalyticsEvent(
		string eventType,
		string deploymentId,
		DateTimeOffset startTime,
		TimeSpan duration,
		Option<string> reason
	)
	{
		EventType = eventType;
		// Start time is in Unix milliseconds and duration is total milliseconds with invariant
		// formatting. The result reads as failure exactly when a reason is present, and in that
		// case the reason is stored too.
		dictionary = new Dictionary<string, string?>
		{
			{ "deployment_id", deploymentId },
			{ "start_timestamp", Convert.ToString(startTime.ToUnixTimeMilliseconds()) },
			{ "duration", Convert.ToString(duration.TotalMilliseconds, CultureInfo.InvariantCulture) },
			{ "result", Convert.ToString(reason.HasValue ? OperationResult.Fail : OperationResult.Success) },
			{ "reason", reason.HasValue ? reason.Value : null },
		};
	}

	public string EventType { get; }

	public virtual Dictionary<string, string?> ToDictionary()
	{
		return dictionary;
	}
}
