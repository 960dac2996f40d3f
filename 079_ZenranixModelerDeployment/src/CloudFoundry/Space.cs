/*
 * One space and the names of its apps; Apps starts empty, so callers can enumerate it at once.
 */
using System.Collections.Generic;

#nullable disable
namespace Zenranix.Modeler.Deployment.CloudFoundry
{
  public class Space
  {
    public string Name { get; set; }

    public IList<string> Apps { get; set; }

    public Space() => this.Apps = new List<string>();
  }
}
