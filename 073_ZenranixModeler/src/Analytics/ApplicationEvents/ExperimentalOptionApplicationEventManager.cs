/*
 * Service that turns an experimental-feature toggle into an analytics event and registers it.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
  [Service]
  public class ExperimentalOptionApplicationEventManager : IExperimentalOptionApplicationEventManager
  {
    [NotNull] private readonly IApplicationEventRegistry applicationEventRegistry;

    public ExperimentalOptionApplicationEventManager([NotNull] IApplicationEventRegistry applicationEventRegistry)
    {
      this.applicationEventRegistry = applicationEventRegistry;
    }

    public void RegisterEvent(ExperimentalFeature feature, bool enabled)
    {
      // Registered directly, with no try/catch, so an exception from the registry reaches the
      // caller.
      var experimentalFeatureChangedEvent = new ExperimentalFeatureChangedEvent(feature, enabled);
      applicationEventRegistry.Register(experimentalFeatureChangedEvent);
    }
  }
}
