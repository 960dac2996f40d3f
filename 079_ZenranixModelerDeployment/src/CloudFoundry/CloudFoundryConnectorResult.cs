/*
 * Mirrors the client's JSON reply; the constructor's empty lists remain whenever the reply omits a
 * field, so Errors can be joined without a null check in that case.
 */
using System.Collections.Generic;

#nullable disable
namespace Zenranix.Modeler.Deployment.CloudFoundry
{
  internal class CloudFoundryConnectorResult
  {
    public string Status { get; set; }

    public IList<string> Errors { get; set; }

    public IList<Organization> Organizations { get; set; }

    public IList<string> Domains { get; set; }

    public CloudFoundryConnectorResult()
    {
      this.Organizations = new List<Organization>();
      this.Errors = new List<string>();
      this.Domains = new List<string>();
    }
  }
}
