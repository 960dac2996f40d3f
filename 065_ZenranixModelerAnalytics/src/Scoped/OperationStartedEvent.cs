/*
 * Base for start events whose fields begin with only correlation_id, the same key completion
 * events use, plus whatever subclasses add in AddFields.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Analytics.Scoped;

public abstract class OperationStartedEvent : IAnalyticsEvent
{
	protected string CorrelationId { get; }

	protected OperationStartedEvent(string correlationId)
	{
		CorrelationId = correlationId;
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
		};

		AddFields(result);
		return result;
	}
}
