/*
 * Holds the four strings that place one service version in one environment on a data hub, and
 * checks them.
 */
using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.DataHub.ServiceVersionsApi
{
	public class ServiceEndpoint
	{
		public string ServiceName { get; set; }
		public string EnvironmentName { get; set; }
		public string Version { get; set; }
		public string DataHubUrl { get; set; }
	}

	public static class ServiceEndpointFactory
	{
		static bool IsValid(ServiceEndpoint serviceEndpoint)
		{
			bool NotEmpty(string text) => !String.IsNullOrEmpty(text);
			// True only when all four strings are non-null and non-empty; a null endpoint throws
			// on the first read.
			return NotEmpty(serviceEndpoint.ServiceName) && NotEmpty(serviceEndpoint.Version) && NotEmpty(serviceEndpoint.EnvironmentName) && NotEmpty(serviceEndpoint.DataHubUrl);
		}
	}
}
