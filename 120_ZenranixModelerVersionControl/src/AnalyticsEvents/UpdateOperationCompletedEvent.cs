/*
 * Concrete completed-update event that passes its constructor arguments straight through to
 * OperationCompletedEvent.
 */
using Zenranix.Modeler.Analytics.Scoped;
namespace Zenranix.Modeler.VersionControl.AnalyticsEvents
{
	public class UpdateOperationCompletedEvent : OperationCompletedEvent
	{
		public UpdateOperationCompletedEvent(string correlationId, ScopeResult result, string reason)
			: base(correlationId, result, reason)
		{
		}

		/// <summary>
		/// Constant type tag, the same for every instance.
		/// </summary>
		public override string EventType => "UPDATE_COMPLETED";
	}
}
