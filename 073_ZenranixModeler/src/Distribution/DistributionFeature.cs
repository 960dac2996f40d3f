/*
 * Keeps the current application type in the root context under a fixed key and recomputes it on
 * every Invalidated event. The value is Solution for a non-system project whose BasedOnVersion is
 * not blank, and Application otherwise, including when the project is null. The ApplicationType
 * property reads the stored value with GetOrDefault.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.State;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Distribution
{
    [Service]
    internal class DistributionFeature : IDistributionFeature
    {
        private const string APPLICATION_TYPE = "distribution.application-type";
        private readonly IRootContext rootContext;

        public DistributionFeature(IRootContext rootContext)
        {
            this.rootContext = rootContext;

            this.rootContext.Invalidated += project =>
            {
                rootContext.Set(APPLICATION_TYPE,
                    (project != null && IsBasedOnSolution(project))
                        ? ApplicationType.Solution
                        : ApplicationType.Application);
            };
        }

        public ApplicationType ApplicationType => rootContext.GetOrDefault<ApplicationType>(APPLICATION_TYPE);

        private bool IsBasedOnSolution(IProject project)
        {
            return project.IsSystemProject == false &&
                   string.IsNullOrWhiteSpace(project.Settings.DistributionSettings.BasedOnVersion) == false;
        }
    }
}
