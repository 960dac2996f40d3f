/*
 * Contract for an event: a type name plus its fields as string pairs.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Analytics.Events;

public interface IAnalyticsEvent
{
	string EventType { get; }

	Dictionary<string, string?> ToDictionary();
}
