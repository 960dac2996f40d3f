/*
 * Analytics event for a sign-in, with no payload.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
  public class SignInApplicationEvent : IApplicationEvent
  {
    public string ApplicationEventType => "SIGN_IN";

    public Dictionary<string, string> ToDictionary()
    {
      // Returns a new empty map on each call.
      return new Dictionary<string, string>();
    }
  }
}
