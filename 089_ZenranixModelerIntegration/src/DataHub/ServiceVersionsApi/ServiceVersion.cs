using System.Collections.Generic;

namespace Zenranix.Modeler.Integration.DataHub.ServiceVersionsApi
{
	/// <summary>
	/// One version of a service in the catalog's versions response, with the endpoints that serve it.
	/// </summary>
	public class ServiceVersion
	{
		public string Version { get; set; }
		public List<Endpoint> Endpoints { get; set; } = new List<Endpoint>();
	}
}
