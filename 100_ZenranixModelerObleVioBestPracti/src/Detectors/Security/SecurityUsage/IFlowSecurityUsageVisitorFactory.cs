/*
 * Creates a flow security usage visitor for one flow and user role; page access checks apply
 * unless disabled.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Security;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage
{
    public interface IFlowSecurityUsageVisitorFactory
    {
        FlowSecurityUsageVisitor Create(
            IMicroflowBase flow,
            IUserRole userRole,
            bool applyPageAccessChecks = true
        );
    }
}
