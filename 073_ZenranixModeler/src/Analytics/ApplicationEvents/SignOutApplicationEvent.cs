/*
 * Analytics event for a sign-out, with no payload.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
  public class SignOutApplicationEvent : IApplicationEvent
  {
    public string ApplicationEventType => "SIGN_OUT";

    public Dictionary<string, string> ToDictionary()
    {
      // Returns a new empty map on each call.
      return new Dictionary<string, string>();
    }
  }
}
