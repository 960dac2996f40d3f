using Zenranix.Modeler.Analytics.Creators;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;

namespace Zenranix.CommandLine.Shared.Analytics
{
    /// <summary>
    /// Analytics are already registered, so mendixcli doesn't track them.
    /// Still, the service is not available if deregistered - so we add a dummy service here.
    /// </summary>
    [Service]
    public class DummySessionStartEventCreator : ISessionStartEventCreator
    {
        /// <summary>
        /// Returns no event, so a session start in this command-line edition never produces an
        /// analytics event; callers must handle null.
        /// </summary>
        public IApplicationEvent GetApplicationEvent()
        {
            return null;
        }
    }
}
