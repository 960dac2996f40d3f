/*
 * Contract for reporting the core application's analytics events: consistency error status,
 * session start and end, and opened projects.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Analytics
{
    public interface ICoreAnalyticsEventManager
    {
        void RegisterConsistencyErrorStatus(IProblems problems);
        void RegisterSessionStart();
        void RegisterSessionEnd();
        void RegisterProjectOpened(IProject project);
    }
}
