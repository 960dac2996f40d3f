using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Zenranix.Common;

namespace Zenranix.Modeler.Analytics.Events
{
	public interface IAnalyticsEventManager
	{
		/// <summary>
		/// Queues an event for analytics.
		///
		/// Note that IAnalyticEvent instances HAVE TO have identity semantics, else
		/// you cannot enqueue multiple events of the same type, as the queue would
		/// use the hash code to ensure uniqueness.
		/// </summary>
		/// <param name="getAnalyticsEvent">The event to be casted to analytics and be flushed (eventual)</param>
		void SendEvent([NotNull]Func<IAnalyticsEvent> getAnalyticsEvent);

		/// <summary>
		/// Queues an event for analytics.
		///
		/// Note that IAnalyticEvent instances HAVE TO have identity semantics, else
		/// you cannot enqueue multiple events of the same type, as the queue would
		/// use the hash code to ensure uniqueness.
		/// </summary>
		/// <param name="getAnalyticsEvents">The events to be casted to analytics and be flushed (eventual)</param>
		void SendEvents([NotNull]Func<IEnumerable<IAnalyticsEvent>> getAnalyticsEvents);

		/// <summary>
		/// Run these tasks when the editor is closing
		/// Analytics are best-effort, so we don't want to keep the modeler waiting
		/// for a confirmed network delivery.
		/// </summary>
		Task FlushEventsAsync();
	}

	/// <summary>
	/// Numeric values are fixed; the profiling event records them as strings through
	/// Convert.ToString.
	/// </summary>
	public enum OperationResult
	{
		Success = 0,
		Fail = 1,
		/// <summary>The name most callers use for <see cref="Fail"/>.</summary>
		Failure = Fail,
	}
}
