/*
 * Base for completion events that emit correlation_id, result and reason, then let subclasses
 * append their own fields.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Analytics.Scoped;

public abstract class OperationCompletedEvent :
	IAnalyticsEvent
{
	private string CorrelationId { get; }
	protected ScopeResult Result { get; }
	private string Reason { get; }

	protected OperationCompletedEvent(string correlationId, ScopeResult result, string reason)
	{
		CorrelationId = correlationId;
		Result = result;
		Reason = reason;
	}

	protected virtual void AddFields(IDictionary<string, string> map)
	{
	}

	public abstract string EventType { get; }

	public Dictionary<string, string> ToDictionary()
	{
		var result = new Dictionary<string, string>
		{
			{ "correlation_id", CorrelationId },
			{ "result", Result.ToString() },
			{ "reason", Reason },
		};

		// Runs after the base keys exist, so a subclass that adds one of those keys with Add would
		// throw.
		AddFields(result);
		return result;
	}
}
