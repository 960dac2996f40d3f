/*
 * Builds a new FlowSecurityUsageVisitor on each call, passing the flow, user role and page-access
 * flag through unchanged.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage;

/// <summary>
/// <see cref="IFlowSecurityUsageVisitorFactory"/>
/// </summary>
[Service]
public class FlowSecurityUsageVisitorFactory : IFlowSecurityUsageVisitorFactory
{
    /// <summary>
    /// Page access checks stay on unless the caller passes false explicitly.
    /// </summary>
    public FlowSecurityUsageVisitor Create(IMicroflowBase flow, IUserRole userRole, bool applyPageAccessChecks = true)
    {
        return new FlowSecurityUsageVisitor(flow, userRole, applyPageAccessChecks);
    }
}
