/*
 * Analytics event for changes to two optional assist settings, where each setting is sent only
 * when it has a value.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
  public class AssistSettingsChangedApplicationEvent : IApplicationEvent
  {
    public string ApplicationEventType => "ASSIST_SETTINGS_CHANGED";

    public AssistSettingsChangedApplicationEvent(bool? enabled, bool? showSystemVariables)
    {
      Enabled = enabled;
      ShowSystemVariables = showSystemVariables;
    }

    public bool? Enabled { get; }

    public bool? ShowSystemVariables { get; }

    public Dictionary<string, string> ToDictionary()
    {
      var dictionary = new Dictionary<string, string>();

      // A null setting is left out of the map entirely. For example, enabled=true with
      // showSystemVariables=null yields only {enabled: "True"}.
      if (Enabled.HasValue)
      {
        dictionary.Add("enabled", Enabled.Value.ToString());
      }

      if (ShowSystemVariables.HasValue)
      {
        dictionary.Add("showSystemVariables", ShowSystemVariables.Value.ToString());
      }

      return dictionary;
    }
  }
}
