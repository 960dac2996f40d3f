/*
 * Exposes whether rebasing is available by asking a checker that is resolved once from the service
 * locator when the class is first used; each read queries the checker again.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.VersionControl
{
    public static class RebaseAvailable
    {
        private static readonly IRebaseAvailabilityChecker rebaseAvailabilityChecker = ServiceLocator.ObsoleteResolve<IRebaseAvailabilityChecker>();

        public static bool IsTrue => rebaseAvailabilityChecker.IsAvailable;
    }
}
