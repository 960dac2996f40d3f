/*
 * Base description of a collaboration REST call. Subclasses set the method, relative URI, JSON
 * body and log messages in their constructors. ServiceUnavailable and Successful stay publicly
 * settable to record the outcome.
 */
using Zenranix.Common;
using RestSharp;

namespace Zenranix.Modeler.Collaboration.Requests
{
    public class CollaborationRequest
    {
        public object JsonBody { get; protected set; }
        public Method Method { get; protected set; }
        public string RequestUri { get; protected set; }
        public string ExceptionMessage { get; protected set; }
        public string NotOkMessage { get; protected set; }
        public bool ServiceUnavailable { get; set; }
        public bool Successful { get; set; }
    }
}
