/*
 * Base description of a call to the collaboration service: the HTTP method, a relative URI, an
 * optional JSON body, and messages for exceptions and non-OK responses. Subclasses set these
 * values in their constructors.
 */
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
