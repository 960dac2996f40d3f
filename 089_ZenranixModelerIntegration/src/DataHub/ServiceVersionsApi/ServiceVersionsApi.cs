/*
 * Maps service-version JSON onto plain classes and parses it into a Result, turning any
 * deserialization exception into a failure instead of letting it escape.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Integration.DataHub.ServiceVersionsApi
{
	public class ServiceVersions
	{
		public string Name { get; set; }
		public List<ServiceVersion> Versions { get; set; } =new  List<ServiceVersion>();
	}
	public class Endpoint
	{
		public EndpointEnvironment Environment { get; set; }
		public List<EndpointLinks> Links { get; set; } = new List<EndpointLinks>();
	}

	public class EndpointEnvironment
	{
		public string Name { get; set; }
	}

	public class EndpointLinks
	{
		public string Rel { get; set; }
		public string Href { get; set; }
	}

	public static class ServiceVersionsApi
	{
		public static Result<ServiceVersions> Parse(string content)
		{
			try
			{
				var result = JsonConvert.DeserializeObject<ServiceVersions>(content);
				// A JSON null literal deserializes to null, so a success can carry a null value.
				return Result.Success(result);
			}
			catch (Exception ex)
			{
				return Result.Failure<ServiceVersions>(ex);
			}
		}
	}
}
