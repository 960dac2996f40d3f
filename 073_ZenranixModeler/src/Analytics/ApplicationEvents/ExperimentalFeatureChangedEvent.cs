/*
 * Analytics event recording that an experimental feature was switched on or off.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
  public class ExperimentalFeatureChangedEvent : IApplicationEvent
  {
    private readonly ExperimentalFeature feature;
    private readonly bool enabled;

    public ExperimentalFeatureChangedEvent(ExperimentalFeature feature, bool enabled)
    {
      this.feature = feature;
      this.enabled = enabled;
    }

    public string ApplicationEventType => "EXPERIMENTAL_FEATURE_CHANGED";

    public Dictionary<string, string> ToDictionary()
    {
      // The feature is written through ToString, and the flag as "True" or "False".
      return new Dictionary<string, string> {{"feature", feature.ToString()}, {"enabled", enabled.ToString()}};
    }
  }
}
