/*
 * Analytics event for closing a project, with no payload.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
  public class ProjectClosedApplicationEvent : IApplicationEvent
  {
    public string ApplicationEventType => "PROJECT_CLOSED";

    public Dictionary<string, string> ToDictionary()
    {
      // Returns a new empty map on each call.
      return new Dictionary<string, string>();
    }
  }
}
