/*
 * Analytics event for the end of a session, with no payload.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
  public class SessionEndApplicationEvent : IApplicationEvent
  {
    public string ApplicationEventType => "SESSION_END";

    public Dictionary<string, string> ToDictionary()
    {
      // Returns a new empty map on each call.
      return new Dictionary<string, string>();
    }
  }
}
