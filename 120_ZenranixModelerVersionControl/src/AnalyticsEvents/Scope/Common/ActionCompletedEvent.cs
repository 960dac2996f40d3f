/*
 * Abstract completed-operation event base that hands its correlation id, scope result and reason
 * unchanged to OperationCompletedEvent.
 */
using Zenranix.Modeler.Analytics.Scoped;

namespace Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Common
{
	public abstract class ActionCompletedEvent : OperationCompletedEvent
	{
		protected ActionCompletedEvent(
			string correlationId,
			ScopeResult result,
			string reason)
			: base(correlationId, result, reason)
		{
		}
	}
}
