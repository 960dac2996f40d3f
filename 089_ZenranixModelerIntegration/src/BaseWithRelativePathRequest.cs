/*
 * Immutable request record pairing a base URL with a path, passing method, timeout, headers and
 * optional body on to HttpRequest.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public sealed record BaseWithRelativePathRequest(Uri BaseUrl, Uri Path, HttpMethod HttpMethod, int TimeOut, List<KeyValuePair<string, string>> Headers, Option<string> Body)
        : HttpRequest(HttpMethod, TimeOut, Headers, Body)
    {
    }
}
