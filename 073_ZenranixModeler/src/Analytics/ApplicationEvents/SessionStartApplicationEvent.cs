/*
 * Analytics event for the start of a session. It merges system values, which are already strings,
 * with screen values, which are serialized to JSON, into one map.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility.Collections;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
  public class SessionStartApplicationEvent : IApplicationEvent
  {
    public SessionStartApplicationEvent(
      IEnumerable<KeyValuePair<string, string>> systemData,
      IEnumerable<KeyValuePair<string, object>> screenData)
    {
      // The sequences are stored as given and are enumerated each time ToDictionary runs.
      this.systemData = systemData;
      this.screenData = screenData;
    }

    public string ApplicationEventType => "SESSION_START";

    private readonly IEnumerable<KeyValuePair<string, string>> systemData;
    private readonly IEnumerable<KeyValuePair<string, object>> screenData;

    public Dictionary<string, string> ToDictionary()
    {
      var dictionary = new Dictionary<string, string>();

      // Dictionary.Add throws on a duplicate key, so keys must be unique within and across both
      // sequences.
      foreach (var (key, serialized) in systemData)
      {
        dictionary.Add(key, serialized);
      }

      foreach (var (key, serialized) in screenData)
      {
        // Screen values are serialized to JSON, so a number 1920 becomes 1920 and the string "x"
        // becomes "\"x\"".
        dictionary.Add(key, JsonConvert.SerializeObject(serialized));
      }

      return dictionary;
    }
  }
}
