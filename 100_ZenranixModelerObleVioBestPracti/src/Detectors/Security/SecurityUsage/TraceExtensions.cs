/*
 * Lets callers narrow any Trace: only a SecurityUsageTrace carries a module-role restriction, and
 * every other trace is returned unchanged.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Security;
using static Zenranix.Modeler.WebUI.Visitors.ObjectVisitor;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage
{
    public static class TraceExtensions
    {
        public static Trace WithRestrictionTo(this Trace trace, IEnumerable<ModuleRoleIdentifier> restrictTo)
        {
            return trace is SecurityUsageTrace securityUsageTrace
                ? securityUsageTrace.WithRestrictionTo(restrictTo)
                : trace;
        }
    }
}
