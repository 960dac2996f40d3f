/*
 * Builds a POST to the keep-alive endpoint that carries a keep-alive token.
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
            {
                throw new ArgumentNullException(nameof(keepAliveToken));
            }

            this.Method = Method.POST;
            this.RequestUri = "keep-alive";
            // The anonymous type has one property, keepAliveToken, whose name comes from the
            // constructor parameter.
            this.JsonBody = new { keepAliveToken };
            this.ExceptionMessage = $"Exception when trying to send keep-alive request for token {keepAliveToken}";
            this.NotOkMessage = $"Unexpected response when trying to send keep-alive request for token {keepAliveToken}";
        }
    }
}
