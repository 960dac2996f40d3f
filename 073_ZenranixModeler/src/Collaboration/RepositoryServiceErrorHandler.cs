using System;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Collaboration
{
    /// <summary>
    /// Logs repository service errors as warnings and turns response bodies into ErrorResponse
    /// objects for callers.
    /// </summary>
    [Service]
    internal sealed class RepositoryServiceErrorHandler : IRepositoryServiceErrorHandler
    {

        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Extracts error response from given string and calls WriteResponse method to log the error.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="content">Content.</param>
        /// <param name="errorResponse">ErrorResponse.</param>
        /// <exception cref="ArgumentNullException">Given message or content is null.</exception>
        public void HandleError(string message, JToken content, out ErrorResponse errorResponse)
        {
            if (message == null) throw new ArgumentNullException(nameof(message));
            if (content == null) throw new ArgumentNullException(nameof(content));

            LoggerUtil.Warn(logger, message);
            // Unlike the string overload, a failure to convert the token is not caught here and
            // reaches the caller.
            errorResponse = content.ToObject<ErrorResponse>();
            WriteResponse(errorResponse);
        }

        /// <summary>
        /// Extracts error response from given string and calls WriteResponse method to log the error.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="content">Content.</param>
        /// <param name="errorResponse">ErrorResponse.</param>
        /// <exception cref="ArgumentNullException">Given message or content is null.</exception>
        public void HandleError(string message, string content, out ErrorResponse errorResponse)
        {
            // Assigned before anything else, so content that is not valid JSON leaves the caller
            // with null.
            errorResponse = null;

            if (message == null) throw new ArgumentNullException(nameof(message));
            if (content == null) throw new ArgumentNullException(nameof(content));

            LoggerUtil.Warn(logger, message);

            try
            {
                errorResponse = JsonConvert.DeserializeObject<ErrorResponse>(content);
                if (errorResponse != null) WriteResponse(errorResponse);
            }
            catch (JsonException)
            {
                // Only JSON errors are swallowed; the caller then receives a null errorResponse
                // and must handle it.
                LoggerUtil.Warn(logger, "Unable to deserialize response content");
            }
        }

        /// <summary>
        /// Logs the given message and the given error code with an error message stating that errorResponse is null.
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="errorCode">Code of the error.</param>
        public void LogError(string message, int errorCode)
        {
            LoggerUtil.Warn(logger, message);
            // For responses without a body, where only the numeric code is known.
            LoggerUtil.Warn(logger, $"Error [{errorCode}]: Error response does not have content");
        }

        private static void WriteResponse(ErrorResponse response)
        {
            LoggerUtil.Warn(logger, "Error [" + response.ErrorCode + "]: " + response.ErrorMessage);
        }
    }
}
