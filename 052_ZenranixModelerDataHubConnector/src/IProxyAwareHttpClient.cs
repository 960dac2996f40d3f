/*
 * Contract for requesting a URI with an optional user agent and extra headers, returning the HTTP
 * response asynchronously.
 */
namespace Zenranix.Modeler.DataHubConnector
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Threading.Tasks;

    public interface IProxyAwareHttpClient
    {
        Task<HttpWebResponse> RequestAsync(Uri uri, string userAgent = null,
            IEnumerable<(string key, string value)> headers = null);
    }
}
