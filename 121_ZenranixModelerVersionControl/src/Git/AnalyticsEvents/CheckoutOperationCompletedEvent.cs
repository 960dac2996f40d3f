/*
 * Reports a finished checkout as an analytics event. All three constructor arguments pass
 * unchanged to OperationCompletedEvent.
 */
using Zenranix.Modeler.Analytics.Scoped;

namespace Zenranix.Modeler.VersionControl.Git.AnalyticsEvents;

public class CheckoutOperationCompletedEvent(
    string correlationId,
    ScopeResult result,
    string reason) : OperationCompletedEvent(correlationId, result, reason)
{
    /// <summary>
    /// This fixed tag is all that sets checkout events apart.
    /// </summary>
    public override string EventType => "CHECKOUT_COMPLETED";
}
