/*
 * Describes a POST to the keep-alive endpoint that carries the token as JSON.
 */
using System;
using RestSharp;

namespace Zenranix.Modeler.Collaboration.Requests
{
    public class SendKeepAliveRequest : CollaborationRequest
    {
        public SendKeepAliveRequest(string keepAliveToken)
        {
            // Null and empty tokens are both rejected, each with ArgumentNullException.
            if (string.IsNullOrEmpty(keepAliveToken))
                throw new ArgumentNullException(nameof(keepAliveToken));

            Method = Method.POST;
            RequestUri = "keep-alive";
            // The anonymous object yields a body with the single property keepAliveToken.
            JsonBody = new { keepAliveToken };
            ExceptionMessage = $"Exception when trying to send keep-alive request for token {keepAliveToken}";
            NotOkMessage = $"Unexpected response when trying to send keep-alive request for token {keepAliveToken}";
        }
    }
}
