using System.Collections.Generic;
using System.Linq;

#nullable disable
namespace Zenranix.Modeler.Deployment.CloudFoundry
{
  /// <summary>
  /// What a login showed of the Cloud Foundry account: its organizations (with their spaces and
  /// apps) and the domains apps can be placed on.
  /// </summary>
  public class CloudFoundryEnvironment
  {
    public CloudFoundryEnvironment()
    {
      this.Organizations = new List<Organization>();
      this.Domains = new List<string>();
    }

    public IList<Organization> Organizations { get; set; }

    public IList<string> Domains { get; set; }

    /// <summary>
    /// Records an app created during the session in the given space, so it can be chosen like
    /// the existing ones; an unknown organization or space is left alone.
    /// </summary>
    public void AddApp(string organizationName, string spaceName, string appName)
    {
      var space = this.Organizations.FirstOrDefault(o => o.Name == organizationName)?.Spaces.FirstOrDefault(s => s.Name == spaceName);
      if (space != null && !space.Apps.Contains(appName))
        space.Apps.Add(appName);
    }
  }
}
