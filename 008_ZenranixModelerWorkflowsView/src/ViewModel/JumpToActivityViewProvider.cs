/*
 * Registered as a service, this provider creates a JumpToActivityView for each jump activity. It
 * passes the analytics manager and icon manager it was constructed with to every view it creates.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    /// <inheritdoc />
    [Service]
    public class JumpToActivityViewProvider : WorkflowElementViewProvider<JumpToActivity>
    {
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IIconManager iconManager;

        /// <inheritdoc />
        public JumpToActivityViewProvider(IAnalyticsEventManager analyticsEventManager, IIconManager iconManager)
        {
            this.analyticsEventManager = analyticsEventManager;
            this.iconManager = iconManager;
        }

        /// <inheritdoc />
        protected override WorkflowElementView<JumpToActivity> CreateView(JumpToActivity element)
        {
            // Every call builds a new view, and all those views share the provider's two managers.
            return new JumpToActivityView(element, analyticsEventManager, iconManager);
        }
    }
}
