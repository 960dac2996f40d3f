/*
 * Contract for sending a request to a URI with an optional user agent and extra headers, returning
 * the HTTP response asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace Zenranix.Modeler.Utility.Rest
{
    public interface IProxyAwareHttpClient
    {
        Task<HttpWebResponse> RequestAsync(
            Uri uri,
            string userAgent = null,
            IEnumerable<(string Name, string Value)> headers = null);
    }
}
