/*
 * One organization with its spaces, filled from the login reply; Spaces starts empty.
 */
using System.Collections.Generic;

#nullable disable
namespace Zenranix.Modeler.Deployment.CloudFoundry
{
  public class Organization
  {
    public string Name { get; set; }

    public IList<Space> Spaces { get; set; }

    public Organization() => this.Spaces = new List<Space>();
  }
}
