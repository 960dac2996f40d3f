/*
 * Builds a readable error summary from a RestSharp response out of optional error, source URL and
 * status lines.
 */
namespace Zenranix.Modeler.Rest
{
    using System;
    using RestSharp;

    public static class RestExtensions
    {
        public static string GetErrorMessage(this RestSharp.IRestResponse response)
        {
            string fromString = response.ResponseUri?.ToString();
            string errorMessage = string.IsNullOrEmpty(response.ErrorMessage) ? "" : $"{Environment.NewLine}Error: {response.ErrorMessage}";
            string fromMessage = string.IsNullOrEmpty(fromString) ? "" : $"{Environment.NewLine}From: '{fromString}'";
            // Each part starts with a newline and is left out when absent, and a status code of 0
            // counts as no status. For example, ErrorMessage "timeout" with no URI and status 0
            // gives only a newline followed by "Error: timeout".
            string statusMessage = response.StatusCode == 0 ? "" : $"{Environment.NewLine}Response status: {response.StatusCode}";

            return $"{errorMessage}{fromMessage}{statusMessage}";
        }
    }
}
