/*
 * Reports project open and close to analytics. Both methods hand the event manager a factory
 * lambda instead of a ready event. For open, the creator builds the event from the project when
 * the lambda runs; for close, a fixed payload with no fields is created.
 */
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Creators;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics
{
    [Service]
    public class ProjectAnalyticsEventManager : IProjectAnalyticsEventManager
    {
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IOpenProjectAnalyticsEventCreator openProjectAnalyticsEventCreator;

        public ProjectAnalyticsEventManager(IAnalyticsEventManager analyticsEventManager, IOpenProjectAnalyticsEventCreator openProjectAnalyticsEventCreator)
        {
            this.analyticsEventManager = analyticsEventManager;
            this.openProjectAnalyticsEventCreator = openProjectAnalyticsEventCreator;
        }

        public void RegisterProjectClosed()
        {
            this.analyticsEventManager.SendEvent(() => new ProjectClosedAnalyticsEvent());
        }

        public void RegisterProjectOpened(IProject project)
        {
            // project is captured by the lambda and passed to the creator only when the event
            // manager invokes it.
            this.analyticsEventManager.SendEvent(() => this.openProjectAnalyticsEventCreator.GetAnalyticsEvent(project));
        }
    }
}
