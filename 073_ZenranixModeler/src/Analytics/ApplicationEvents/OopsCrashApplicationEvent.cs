/*
 * Analytics event that reports a crash by its id.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
  public class OopsCrashApplicationEvent : IApplicationEvent
  {
    private readonly Guid crashId;

    public string ApplicationEventType => "OOPS_CRASH";

    public OopsCrashApplicationEvent(Guid crashId)
    {
      this.crashId = crashId;
    }

    /// <summary>
    /// Guid.ToString uses the default hyphenated 36-character form.
    /// </summary>
    public Dictionary<string, string> ToDictionary()
    {
      return new Dictionary<string, string>
      {
        {"crash_id", crashId.ToString()}
      };
    }
  }
}
