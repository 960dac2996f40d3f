/*
 * Creates a page security usage visitor for a user role, handing it the member and entity security
 * usage collections supplied by the caller.
 */
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage.Entity;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage.Member;
using Zenranix.Modeler.Security;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage
{
    public interface IPageSecurityUsageVisitorFactory
    {
        PageSecurityUsageVisitor Create(
            IUserRole userRole, 
            MemberSecurityUsageCollection memberSecurityUsageCollection, 
            EntitySecurityUsageCollection entitySecurityUsageCollection);
    }
}
