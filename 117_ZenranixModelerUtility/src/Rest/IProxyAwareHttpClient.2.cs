using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace Zenranix.Modeler.Utility.Rest
{
    /// <summary>
    /// Web client that sends requests through the configured proxy.
    /// </summary>
    public interface IProxyAwareHttpClient
    {
        /// <summary>
        /// Make a http/https request to the provided uri.
        /// </summary>
        Task<HttpWebResponse> RequestAsync(Uri uri, string userAgent = null, IEnumerable<(string name, string value)> headers = null);
    }
}
