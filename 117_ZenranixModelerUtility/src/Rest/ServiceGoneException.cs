/*
 * Exception for a 410 Gone response; it fixes the status code and names the service in its
 * message.
 */
using System.Net;

namespace Zenranix.Modeler.Utility.Rest
{
    public class ServiceGoneException : HttpResponseException
    {
        public ServiceGoneException(string serviceName) : base(GetMessage(serviceName), HttpStatusCode.Gone) { }

        private static string GetMessage(string serviceName) => $"The requested {serviceName} service is no longer available.";
    }
}
