using System.Net;
using Newtonsoft.Json;
using RestSharp;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Rest;

namespace Zenranix.Modeler.VersionControl;

internal static class RestServiceUtil
{
	public static bool IsOk(this HttpStatusCode code)
	{
		if (code != HttpStatusCode.OK && code != HttpStatusCode.Created)
		{
			return code == HttpStatusCode.Accepted;
		}
		return true;
	}

	public static bool IsUnavailable(this IRestResponse response)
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

	/// <summary>
	/// Returns when the service answered with success. Otherwise logs the failure, with the
	/// service's error body read as TErrorResponse when it has one, and throws: a
	/// ServiceResponseException when no answer came, a ServiceGoneException for 410 and a
	/// ServiceConnectionException for any other status.
	/// </summary>
	public static void HandleErrorResponseStates<TErrorResponse>(IRestResponse response, string operationName, ILogger logger)
	{
		if (response.ResponseStatus == ResponseStatus.Completed && IsOk(response.StatusCode))
		{
			return;
		}

		if (response.ResponseStatus != ResponseStatus.Completed)
		{
			logger.ErrorException($"{operationName}: no response from the service.", response.ErrorException);
			throw new ServiceResponseException(operationName, response.ErrorException);
		}

		logger.Error($"{operationName}: the service returned status {(int)response.StatusCode} {response.StatusDescription}. {DescribeError<TErrorResponse>(response.Content)}");
		if (response.StatusCode == HttpStatusCode.Gone)
		{
			throw new ServiceGoneException(operationName);
		}
		throw new ServiceConnectionException(operationName, response.StatusCode, response.StatusDescription);
	}

	private static string DescribeError<TErrorResponse>(string content)
	{
		if (string.IsNullOrWhiteSpace(content))
		{
			return string.Empty;
		}
		try
		{
			var errorResponse = JsonConvert.DeserializeObject<TErrorResponse>(content);
			return errorResponse == null ? content : JsonConvert.SerializeObject(errorResponse);
		}
		catch (JsonException)
		{
			return content;
		}
	}
}
