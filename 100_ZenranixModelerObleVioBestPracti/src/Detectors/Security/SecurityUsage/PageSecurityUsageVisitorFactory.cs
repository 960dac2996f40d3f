/*
 * Registered as a service, it builds one PageSecurityUsageVisitor per call for the given user
 * role. It passes on the collections the visitor records into and the flow visitor factory
 * injected at construction.
 */
using Zenranix.Common;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Visitors;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage.Entity;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage.Member;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage
{
    [Service]
    public class PageSecurityUsageVisitorFactory : IPageSecurityUsageVisitorFactory
    {
        private readonly IFlowSecurityUsageVisitorFactory flowSecurityUsageVisitorFactory;

        public PageSecurityUsageVisitorFactory(IFlowSecurityUsageVisitorFactory flowSecurityUsageVisitorFactory)
        {
            this.flowSecurityUsageVisitorFactory = flowSecurityUsageVisitorFactory;
        }

        /// <summary>
        /// The visitor gets the same collection instances the caller holds, so whatever it records
        /// is visible through the caller's collections.
        /// </summary>
        public PageSecurityUsageVisitor Create(IUserRole userRole, MemberSecurityUsageCollection memberSecurityUsageCollection, EntitySecurityUsageCollection entitySecurityUsageCollection)
        {
            return new PageSecurityUsageVisitor(userRole, memberSecurityUsageCollection, entitySecurityUsageCollection, this.flowSecurityUsageVisitorFactory);
        }
    }
}
