/*
 * Reports project opening and closing to analytics by giving the analytics event manager a
 * delegate for each event. Closing sends a PROJECT_CLOSED event with no data; opening asks the
 * open-project creator to build the event from the given project.
 */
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

        public ProjectAnalyticsEventManager(IAnalyticsEventManager analyticsEventManager,
            IOpenProjectAnalyticsEventCreator openProjectAnalyticsEventCreator)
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
            // project is captured by the lambda, so the creator receives it whenever SendEvent
            // invokes the factory.
            this.analyticsEventManager.SendEvent(() =>
            {
                return openProjectAnalyticsEventCreator.GetAnalyticsEvent(project);
            });
        }
    }
}
