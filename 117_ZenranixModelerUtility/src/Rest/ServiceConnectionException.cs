/*
 * Exception for an unexpected HTTP status, with a message naming the service and the status. For
 * example, "search service" and 503 "Service Unavailable" give "An error occurred while contacting
 * the search service. The service returned status: 503 Service Unavailable."
 */
using System.Net;

namespace Zenranix.Modeler.Utility.Rest
{
    public class ServiceConnectionException : HttpResponseException
    {
        public ServiceConnectionException(string serviceName, HttpStatusCode httpStatusCode, string httpStatusDescription)
            : base($"{GetMessage(serviceName)} {GetStatusMessage(httpStatusCode, httpStatusDescription)}", httpStatusCode) { }

        private static string GetMessage(string serviceName) 
            => $"An error occurred while contacting the {serviceName}.";

        private static string GetStatusMessage(HttpStatusCode httpStatusCode, string httpStatusDescription) 
            => $"The service returned status: {(int)httpStatusCode} {httpStatusDescription}.";
    }
}
