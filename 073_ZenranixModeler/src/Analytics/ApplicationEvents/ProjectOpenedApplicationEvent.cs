/*
 * Analytics event for opening a project, tagged with the project's version control type.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
  public class ProjectOpenedApplicationEvent : IApplicationEvent
  {

    public ProjectOpenedApplicationEvent(VersionControlType versionControlType)
    {
      this.VersionControlType = versionControlType;
    }

    public VersionControlType VersionControlType { get; }

    public string ApplicationEventType => "PROJECT_OPENED";

    public Dictionary<string, string> ToDictionary()
    {
      // Enum.GetName gives the member name. A value that has no named member yields null, which is
      // then stored as the map value.
      string versionControlTypeString = Enum.GetName(typeof(VersionControlType), VersionControlType);

      return new Dictionary<string, string> {{"version_control_type", versionControlTypeString}};
    }
  }
}
