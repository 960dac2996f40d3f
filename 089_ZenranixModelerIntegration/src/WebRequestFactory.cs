/*
 * Supplies web requests as a service by creating an HTTP request for the given URI.
 */
using System;
using System.Net;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [Service]
    class WebRequestFactory : IWebRequestFactory
    {
        public WebRequest Create(Uri uri)
        {
            return WebRequest.CreateHttp(uri);
        }
    }
}
