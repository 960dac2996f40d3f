/*
 * Registered as a service, this provider makes a ParallelSplitOutcomeView for each parallel split
 * branch and gives it the analytics manager it received at construction.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    [Service]
    public class ParallelSplitOutcomeViewProvider : WorkflowElementViewProvider<ParallelSplitOutcome>
    {
        private readonly IAnalyticsEventManager analyticsEventManager;

        public ParallelSplitOutcomeViewProvider(IAnalyticsEventManager analyticsEventManager)
        {
            this.analyticsEventManager = analyticsEventManager;
        }
        
        protected override WorkflowElementView<ParallelSplitOutcome> CreateView(ParallelSplitOutcome element)
        {
            // Each call returns a new view; the shared analytics manager lets canvas deletes send
            // their events.
            return new ParallelSplitOutcomeView(element, analyticsEventManager);
        }
    }
}
