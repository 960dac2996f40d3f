/*
 * Gives the core of the application one place to report consistency error status, session start
 * and end, and opened projects to analytics. Each Register method wraps the matching event creator
 * in a lambda and hands it to the injected analytics event manager. Building the event is left to
 * SendEvent, which decides when and whether the lambda runs.
 */
using Zenranix.Modeler.Analytics.Creators;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics
{
    [Service]
    public class CoreAnalyticsEventManager : ICoreAnalyticsEventManager
    {
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IConsistencyErrorStatusEventCreator consistencyErrorStatusEventCreator;
        private readonly ISessionStartEventCreator sessionStartEventCreator;
        private readonly IOpenProjectEventCreator openProjectEventCreator;

        public CoreAnalyticsEventManager(IAnalyticsEventManager analyticsEventManager, IConsistencyErrorStatusEventCreator consistencyErrorStatusEventCreator, ISessionStartEventCreator sessionStartEventCreator, IOpenProjectEventCreator openProjectEventCreator)
        {
            this.analyticsEventManager = analyticsEventManager;
            this.consistencyErrorStatusEventCreator = consistencyErrorStatusEventCreator;
            this.sessionStartEventCreator = sessionStartEventCreator;
            this.openProjectEventCreator = openProjectEventCreator;
        }

        public void RegisterConsistencyErrorStatus(IProblems problems)
        {
            // The creator can return several events for one problems snapshot, so this lambda
            // yields a sequence rather than a single event.
            analyticsEventManager.SendEvent(() => consistencyErrorStatusEventCreator.GetApplicationEvents(problems));
        }

        public void RegisterSessionStart()
        {
            analyticsEventManager.SendEvent(() => sessionStartEventCreator.GetApplicationEvent());
        }

        public void RegisterSessionEnd()
        {
            // Session end carries no data, so the event is built directly instead of through a
            // creator.
            analyticsEventManager.SendEvent(() => new SessionEndApplicationEvent());
        }

        public void RegisterProjectOpened(IProject project)
        {
            analyticsEventManager.SendEvent(() => openProjectEventCreator.GetApplicationEvent(project));
        }
    }
}
