/*
 * Builds a multi-line error text from a response. Each part starts with a newline and is left out
 * when its value is empty, so the result is either empty or begins with a newline.
 */
using System;
using RestSharp;

namespace Zenranix.Modeler.Rest
{
    public static class RestExtensions
    {
        public static string GetErrorMessage(this RestResponse response)
        {
            var errorMessage = response.ErrorMessage;
            var url = response.ResponseUri?.ToString();
            var innerError = String.IsNullOrEmpty(errorMessage) ? "" : $"{Environment.NewLine}Error: {errorMessage}";
            var urlMessage = String.IsNullOrEmpty(url) ? "" : $"{Environment.NewLine}From: '{url}'";
            var statusCodeNumber = (int)response.StatusCode;
            // Status 0 means no status arrived and is omitted. For example, 404 adds "Response
            // status: NotFound".
            var statusCodeMessage = statusCodeNumber == 0 ? "" : $"{Environment.NewLine}Response status: {response.StatusCode}";

            return $"{innerError}{urlMessage}{statusCodeMessage}";
        }
    }
}
