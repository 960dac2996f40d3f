/*
 * Converts a RestSharp RestResponse into a completed, error or timed-out response record. From
 * first reformats JSON content, then maps the transport status. An Error status can still become
 * completed or timed out, and any status other than Completed, Error or TimedOut throws
 * NotSupportedException.
 */
using System;
using System.Net.Http;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using RestSharp;

namespace Zenranix.Modeler.Integration
{
    public abstract record HttpResponse
    {
        public static HttpResponse From(RestResponse response)
        {
            // Content that parses as JSON is reformatted by Beautify; other text passes through
            // unchanged.
            var content = JsonElementFactory.TryReadJsonString(response.Content, out JsonElement _)
                ? JsonFormatter.Beautify(response.Content)
                : response.Content;

            var httpResponse = response.ResponseStatus switch
            {
                ResponseStatus.Completed =>
                    new CompletedResponse((int)response.StatusCode, response.StatusDescription, content, response.IsSuccessful),
                ResponseStatus.Error =>
                    HandleError(response, content),
                ResponseStatus.TimedOut =>
                    new TimedOutResponse(),
                _ =>
                    throw new NotSupportedException($"Response status `{response.ResponseStatus}` is not supported."),
            };

            return httpResponse;
        }

        private static HttpResponse HandleError(RestResponse response, string content)
        {
            // A positive status code, such as 404, is reported as a completed exchange even though
            // RestSharp flagged an error.
            if ((int)response.StatusCode > 0)
            {
                return new CompletedResponse((int)response.StatusCode, response.StatusDescription, content, response.IsSuccessful);
            }

            if (HasWinHttpTimeOut(response))
            {
                return new TimedOutResponse();
            }

            // With no status code and no detected timeout, only the error message is kept.
            return new ErrorResponse(response.ErrorMessage);
        }

        /// <summary>
        /// A proxy may turn a timeout into an error whose inner exception reports
        /// the timeout. In such cases a timed-out response is expected instead of
        /// an error response. Hence, the inner exception's message is checked.
        /// </summary>
        private static bool HasWinHttpTimeOut(RestResponse response)
        {
            // All three conditions must hold; a missing inner exception gives false instead of
            // throwing.
            return response.ErrorException is HttpRequestException exception &&
                   exception.InnerException is not null &&
                   exception.InnerException.Message.Contains(@"'The operation timed out'");
        }
    }

    public sealed record ErrorResponse(string ErrorMessage) : HttpResponse
    {
    }

    public sealed record TimedOutResponse() : HttpResponse
    {
    }

    public sealed record CompletedResponse(int StatusCode, string StatusDescription, Option<string> Content, bool IsSuccessful)
        : HttpResponse
    {
        /// <summary>
        /// Set once at construction: present content goes through ResponseHandlingFactory.From and
        /// its StoreAndRunHandling is taken, while empty content gives NoResponseHandling with
        /// null.
        /// </summary>
        public RestOperationResponseHandling ResponseHandling { get; } =
            Content
                .Select(ResponseHandlingFactory.From)
                .Select(result => result.StoreAndRunHandling)
                .ValueOrElse(() => new NoResponseHandling(null));
    }
}
