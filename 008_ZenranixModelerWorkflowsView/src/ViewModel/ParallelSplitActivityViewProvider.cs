/*
 * Registered as a service, this provider makes a ParallelSplitActivityView for each parallel split
 * and gives it the analytics manager it received at construction.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    [Service]
    public class ParallelSplitActivityViewProvider : WorkflowElementViewProvider<ParallelSplitActivity>
    {
        private readonly IAnalyticsEventManager analyticsEventManager;

        public ParallelSplitActivityViewProvider(IAnalyticsEventManager analyticsEventManager)
        {
            this.analyticsEventManager = analyticsEventManager;
        }

        protected override WorkflowElementView<ParallelSplitActivity> CreateView(ParallelSplitActivity element)
        {
            // Each call returns a new view that shares the provider's analytics manager.
            return new ParallelSplitActivityView(element, analyticsEventManager);
        }
    }
}
