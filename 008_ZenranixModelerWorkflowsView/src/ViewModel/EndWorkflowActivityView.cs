/*
 * Gives an end-workflow activity its editor view and properties form. The form adds no controls
 * beyond what WorkflowActivityForm provides. The view has no context menu of its own.
 * EndWorkflowActivityViewProvider creates one view per element and passes it the injected
 * analytics manager.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.View;
using Zenranix.Modeler.Workflows.View.ViewModel;
using Zenranix.Common;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    /// <summary>
    /// Used only to get the base form's standard controls for an EndWorkflowActivity.
    /// </summary>
    public class EndWorkflowActivityForm : WorkflowActivityForm<EndWorkflowActivity>
    {
        public EndWorkflowActivityForm([NotNull] EndWorkflowActivity element) : base(element)
        {
        }
    }

    internal class EndWorkflowActivityView : WorkflowActivityView<EndWorkflowActivity>
    {
        public EndWorkflowActivityView(EndWorkflowActivity element, IAnalyticsEventManager analyticsEventManager) : base(element, analyticsEventManager)
        {
        }

        /// <summary>
        /// Returns a new form on each call, bound to this view's element.
        /// </summary>
        public override IDocumentObjectForm GetProperties()
        {
            return new EndWorkflowActivityForm(Element);
        }
    }

    /// <summary>
    /// Registered as a service so the editor can find the view factory for EndWorkflowActivity
    /// elements.
    /// </summary>
    [Service]
    public class EndWorkflowActivityViewProvider : WorkflowElementViewProvider<EndWorkflowActivity>
    {
        private readonly IAnalyticsEventManager analyticsEventManager;

        public EndWorkflowActivityViewProvider(IAnalyticsEventManager analyticsEventManager)
        {
            this.analyticsEventManager = analyticsEventManager;
        }

        protected override WorkflowElementView<EndWorkflowActivity> CreateView(EndWorkflowActivity element)
        {
            return new EndWorkflowActivityView(element, analyticsEventManager);
        }
    }
}
