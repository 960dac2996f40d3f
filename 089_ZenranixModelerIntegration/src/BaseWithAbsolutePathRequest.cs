/*
 * Immutable request record that adds a base URL and a path to the method, timeout, headers and
 * optional body kept by HttpRequest.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public sealed record BaseWithAbsolutePathRequest(Uri BaseUrl, Uri Path, HttpMethod HttpMethod, int TimeOut, List<KeyValuePair<string, string>> Headers, Option<string> Body)
        : HttpRequest(HttpMethod, TimeOut, Headers, Body)
    {
    }
}
