/*
 * Performs HTTP GET requests and returns the status code together with the response body read as
 * text. Both Request overloads go through Send. The first sends once without credentials and lets
 * any WebException reach the caller. The second loops until a response arrives: a WebException
 * that carries an authentication challenge realm leads to a credentials prompt and another
 * attempt, and any other exception is rethrown. Credentials are remembered only after a request
 * that used them succeeds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Written from its callers (the OData metadata reference reader): a GET through WebRequest, so a
    /// refused request reaches them as the WebException they read (proxy authentication, the realm of
    /// a 401 challenge). With a credentials prompt, a 401 asks for credentials and tries again; no
    /// value when the prompt is cancelled.
    /// </summary>
    [Service]
    public class HttpNetwork : INetwork
    {
        public (HttpStatusCode, string) Request(Uri uri, string userAgent = null, IEnumerable<(string, string)> headers = null)
        {
            return Send(uri, null, userAgent, headers);
        }

        public Option<(HttpStatusCode, string)> Request(Uri uri, IAskForCredentials askForCredentials, string userAgent = null, IEnumerable<(string, string)> headers = null)
        {
            // Null on the first pass, so the first attempt goes out without credentials.
            UsernamePassword credentials = null;
            var realm = string.Empty;
            while (true)
            {
                try
                {
                    var response = Send(uri, credentials, userAgent, headers);
                    // Remembering only after success keeps refused credentials from being stored.
                    if (credentials != null)
                        askForCredentials.Remember(uri, realm, credentials);
                    return response;
                }
                catch (WebException exception)
                {
                    var challengeRealm = Network.GetAuthenticationChallengeRealm(exception);
                    if (!challengeRealm.HasValue)
                        throw;

                    realm = challengeRealm.Value;
                    // The last argument tells the prompt whether the credentials it gave before
                    // were refused.
                    var asked = askForCredentials.Ask(uri, realm, credentials != null);
                    // A cancelled prompt ends the loop with no value instead of an exception.
                    if (!asked.HasValue)
                        return Option.None;
                    credentials = asked.Value;
                }
            }
        }

        private static (HttpStatusCode, string) Send(Uri uri, UsernamePassword credentials, string userAgent, IEnumerable<(string, string)> headers)
        {
            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = "GET";
            if (userAgent != null)
                request.UserAgent = userAgent;
            if (credentials != null)
                request.Credentials = new NetworkCredential(credentials.Username, credentials.Password);
            // A null header list adds nothing; the indexer replaces an earlier header of the same
            // name.
            foreach (var (name, value) in headers ?? Enumerable.Empty<(string, string)>())
                request.Headers[name] = value;

            // GetResponse throws WebException for error status codes such as 401, which is what
            // the retry loop catches.
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return (response.StatusCode, reader.ReadToEnd());
            }
        }
    }
}
