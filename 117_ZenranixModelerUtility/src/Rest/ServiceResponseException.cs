/*
 * Exception for a response that arrived but could not be processed. It puts the service name in
 * its message and can carry the underlying error as its inner exception.
 */
using System;

namespace Zenranix.Modeler.Utility.Rest
{
    public class ServiceResponseException : Exception
    {
        public ServiceResponseException(string serviceName)
            : base(GetMessage(serviceName)) { }

        public ServiceResponseException(string serviceName, Exception innerException)
            : base(GetMessage(serviceName), innerException) { }

        private static string GetMessage(string serviceName) => $"An error occurred while processing the response from the {serviceName}.";
    }
}
