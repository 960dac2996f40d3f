using System.Net;
using RestSharp;

namespace Zenranix.Modeler.VersionControl;

internal static class RestServiceUtil
{
	public static bool IsOk(HttpStatusCode code)
	{
		if (code != HttpStatusCode.OK && code != HttpStatusCode.Created)
		{
			return code == HttpStatusCode.Accepted;
		}
		return true;
	}

	public static bool IsUnavailable(IRestResponse response)
	{
		HttpStatusCode statusCode = response.StatusCode;
		// The unsigned subtraction covers 500 to 504 in a single comparison, e.g. 503 gives 3 and
		// 505 gives 5.
		if (statusCode == HttpStatusCode.NotFound || (uint)(statusCode - 500) <= 4u)
		{
			return true;
		}
		// A WebException means the request never got a response, such as a DNS or connection
		// failure.
		return response.ErrorException is WebException;
	}
}
