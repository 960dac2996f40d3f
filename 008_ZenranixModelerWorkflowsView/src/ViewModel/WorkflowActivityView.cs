/*
 * Lets any workflow activity be deleted from the canvas, sending an analytics event, removing it
 * from its container and choosing what to select next.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.View.Analytics;
using System.Linq;
using Zenranix.Common;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    public abstract class WorkflowActivityView<T> : WorkflowElementView<T>, IDeletableView where T : WorkflowActivity
    {
        protected readonly IAnalyticsEventManager analyticsEventManager;

        protected WorkflowActivityView(T element, IAnalyticsEventManager analyticsEventManager) : base(element)
        {
            this.analyticsEventManager = analyticsEventManager;
        }
        public bool CanBeDeleted()
        {
            return true;
        }
        public Option<IWorkflowElement> Delete()
        {
            // Example: deleting B from A, B, C leaves A, C and returns C, now at B's index;
            // deleting C returns B, the new last; when no activities remain the container itself
            // is selected.
            int index = Element.Container.Activities.IndexOf(Element);
            analyticsEventManager.SendEvent(() => new ActivityDeletedAnalyticsEvent(Element));
            WorkflowUtils.RemoveActivity(Element.Container, Element);
            if (!Element.Container.Activities.Any())
            {
                return Element.Container;
            }
            return Element.Container.Activities.ElementAtOrDefault(index) ?? Element.Container.Activities.Last();
        }
    }
}
