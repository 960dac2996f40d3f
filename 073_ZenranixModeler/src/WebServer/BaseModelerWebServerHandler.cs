/*
 * Base class for modeler web handlers. It splits request paths into segments and offers helpers
 * that set a status code and return a completed task, so a HandleAsync body can end with "return
 * NotFound(response);". ErrorResponse also writes a JSON body with a localized message and
 * optional exception details. Its Result and Result<T> overloads forward that result's message and
 * exception. File writes raw bytes with status 200.
 */
namespace Zenranix.Modeler.WebServer
{
    using global::MimeTypes;
    using System;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text.Json;
    using System.Threading;
    using System.Threading.Tasks;
    using Zenranix.Modeler.Internationalization;
    using Zenranix.Modeler.Utility;

    public abstract class BaseModelerWebServerHandler : IModelerWebServerHandler
    {
        public abstract string Prefix { get; }
        public abstract Task HandleAsync(HttpListenerRequest request, HttpListenerResponse response, CancellationToken ct = default);

        protected string[] GetSegments(HttpListenerRequest request)
        {
            // A null Url gives an empty path and no segments; otherwise the text after Prefix is
            // kept, so the path must start with Prefix.
            var path = request.Url?.AbsolutePath[Prefix.Length..] ?? "";
            // Empty and blank pieces are dropped: with Prefix "/api/" the path "/api/a//b /"
            // splits into "a", "", "b ", "", which trim and filter down to ["a", "b"].
            return path.Split([ '/' ]).Select(segment => segment.Trim()).Where(segment => segment.Length > 0).ToArray();
        }

        // success responses
        protected static Task Ok(HttpListenerResponse response)
        {
            response.StatusCode = (int)HttpStatusCode.OK;
            return Task.CompletedTask;
        }

        protected static Task Accepted(HttpListenerResponse response)
        {
            response.StatusCode = (int)HttpStatusCode.Accepted;
            return Task.CompletedTask;
        }

        protected static Task NoContent(HttpListenerResponse response)
        {
            response.StatusCode = (int)HttpStatusCode.NoContent;
            return Task.CompletedTask;
        }

        protected static Task NotModified(HttpListenerResponse response)
        {
            response.StatusCode = (int)HttpStatusCode.NotModified;
            return Task.CompletedTask;
        }

        // error responses
        protected static Task BadRequest(HttpListenerResponse response)
        {
            response.StatusCode = (int)HttpStatusCode.BadRequest;
            return Task.CompletedTask;
        }

        protected static Task NotFound(HttpListenerResponse response)
        {
            response.StatusCode = (int)HttpStatusCode.NotFound;
            return Task.CompletedTask;
        }

        /// <summary>
        /// allowedMethods is joined into the Allow header, e.g. ["GET", "PUT"] becomes "GET, PUT".
        /// </summary>
        protected static Task MethodNotAllowed(HttpListenerResponse response, string[] allowedMethods)
        {
            response.StatusCode = (int)HttpStatusCode.MethodNotAllowed;
            response.AddHeader("Allow", string.Join(", ", allowedMethods));
            return Task.CompletedTask;
        }

        protected static Task ServerError(HttpListenerResponse response)
        {
            response.StatusCode = (int)HttpStatusCode.InternalServerError;
            return Task.CompletedTask;
        }

        protected static Task ErrorResponse(
            HttpListenerResponse response,
            HttpStatusCode code,
            LocalizableString errorMessage,
            Exception exception = null)
        {
            // Status and content type are set before anything is written, because the headers go
            // out with the first body bytes.
            response.StatusCode = (int)code;
            response.ContentType = "application/json";
            // Disposing the writer at the end of the method flushes the JSON to the output stream.
            // The inner braces only group the writes.
            using var json = new Utf8JsonWriter(response.OutputStream);
            {
                json.WriteStartObject();
                json.WritePropertyName("errorMessage");
                json.WriteStringValue(errorMessage.LocalizedValue);
                // errorDetails appears only when an exception is given, e.g.
                // {"errorMessage":"...","errorDetails":"..."}; otherwise the object holds
                // errorMessage alone.
                if (exception != null)
                {
                    json.WritePropertyName("errorDetails");
                    json.WriteStringValue(exception.ToString());
                }
                json.WriteEndObject();
            }
            return Task.CompletedTask;
        }

        public static ValueTask File(HttpListenerResponse response, byte[] bytes, string contentType)
        {
            response.StatusCode = (int)HttpStatusCode.OK;
            response.ContentType = contentType;
            // The returned ValueTask wraps the pending write, so callers must await it before the
            // response is closed.
            return new ValueTask(response.OutputStream.WriteAsync(bytes, 0, bytes.Length));
        }

        /// <summary>
        /// Unwraps a Result so callers can pass a failed operation's outcome straight into the JSON
        /// error body.
        /// </summary>
        public static Task ErrorResponse(HttpListenerResponse response, HttpStatusCode code, Result result)
        {
            return ErrorResponse(response, code, result.ErrorMessage, result.Exception);
        }

        public static Task ErrorResponse<T>(HttpListenerResponse response, HttpStatusCode code, Result<T> result) where T : class
        {
            return ErrorResponse(response, code, result.ErrorMessage, result.Exception);
        }
    }
}
