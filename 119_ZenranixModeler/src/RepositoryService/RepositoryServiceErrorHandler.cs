/*
 * Logs error replies from the repository service as warnings and, where the body parses, also logs
 * its error code and message. The JToken and string overloads both hand back the parsed
 * ErrorResponse. HandleErrorResponse takes the string path when the REST reply has content;
 * otherwise it logs only the HTTP status.
 */
using System;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace Zenranix.Modeler.RepositoryService
{
	[Service]
	internal sealed class RepositoryServiceErrorHandler : IRepositoryServiceErrorHandler
	{
		private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

		public void HandleError(string message, JToken content, out ErrorResponse errorResponse)
		{
			if (message == null)
				throw new ArgumentNullException(nameof(message));
			if (content == null)
				throw new ArgumentNullException(nameof(content));

			logger.Warn(message);
			// Unlike in the string overload, conversion errors are not caught here.
			errorResponse = content.ToObject<ErrorResponse>();

			WriteResponse(errorResponse);
		}

		public void HandleError(string message, string content, out ErrorResponse errorResponse)
		{
			// Set first so that a body which fails to parse leaves the caller with null.
			errorResponse = null;
			if (message == null)
				throw new ArgumentNullException(nameof(message));
			if (content == null)
				throw new ArgumentNullException(nameof(content));

			logger.Warn(message);
			try
			{
				errorResponse = JsonConvert.DeserializeObject<ErrorResponse>(content);
				// Deserializing a body such as the JSON literal null yields null, which is then
				// not logged.
				if (errorResponse != null) WriteResponse(errorResponse);
			}
			catch (JsonException)
			{
				logger.Warn("Unable to deserialize response content");
			}
		}

		public void HandleErrorResponse<T>(string message, IRestResponse<T> response)
		{
			if (!string.IsNullOrEmpty(response.Content))
			{
				HandleError(message, response.Content, out _);
			}
			else
			{
				LogError(message, (int)response.StatusCode);
			}
		}

		public void LogError(string message, int errorCode)
		{
			logger.Warn(message);
			logger.Warn($"Error [{errorCode}]: Error response does not have content");
		}

		/// <summary>
		/// The response must be non-null.
		/// </summary>
		private static void WriteResponse(ErrorResponse response)
		{
			logger.Warn($"Error [{response.ErrorCode}]: {response.ErrorMessage}");
		}
	}
}
