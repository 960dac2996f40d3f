/*
 * Sends a request to a URI and returns the HTTP status code with a string. The user agent and the
 * headers are optional and default to null.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration
{
    public interface INetwork
    {
        (HttpStatusCode, string) Request(Uri uri, string userAgent = null, IEnumerable<(string, string)> headers = null);

        /// <summary>
        /// The variant that takes a credentials prompt returns Option, so the caller must handle a
        /// result that has no value.
        /// </summary>
        Option<(HttpStatusCode, string)> Request(Uri uri, IAskForCredentials askForCredentials, string userAgent = null, IEnumerable<(string, string)> headers = null);
    }
}
