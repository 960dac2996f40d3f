/*
 * Sends GET requests to a service endpoint and turns every outcome into a Result instead of
 * throwing. CreateEndpointUri builds the address from the slash-terminated endpoint. RequestAsync
 * reads a 200 body as JSON into TData, while RequestFileAsync hands the body stream to the caller.
 * Both go through SendAsync, which retries once with the configured proxy credentials after a 407
 * and maps the other non-200 codes to service exceptions. SendOnceAsync builds a fresh request
 * with the user agent and headers on each call, and subclasses supply default headers by
 * overriding GetHeaders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Rest;
using IHttpClientFactory = Zenranix.Modeler.Utility.Network.IHttpClientFactory;

namespace Zenranix.Modeler.DataHubConnector;

/// <summary>
/// The base for REST clients whose responses are read with System.Text.Json. Request methods never
/// throw: a failure comes back as a Result that wraps a service-specific exception.
/// </summary>
public abstract class SystemTextJsonRestClientBase
{
    /// <summary>
    /// Shared by every client; case-insensitive matching lets a JSON property "name" fill a Name
    /// property.
    /// </summary>
    private static readonly JsonSerializerOptions serializerOptions = new JsonSerializerOptions
    {
        PropertyNameCaseInsensitive = true
    };

    protected readonly string serviceDisplayName;
    private readonly string endpoint;
    private readonly string userAgent;
    private readonly ProxySettings proxySettings;
    private readonly IHttpClientFactory httpClientFactory;
    private readonly IWebProxyManager webProxyManager;

    protected SystemTextJsonRestClientBase(string serviceDisplayName, string endpoint, string userAgent, ProxySettings proxySettings, IHttpClientFactory httpClientFactory, IWebProxyManager webProxyManager)
    {
        this.serviceDisplayName = serviceDisplayName;
        this.endpoint = endpoint.EndsWith("/") ? endpoint : endpoint + "/";
        this.userAgent = userAgent;
        this.proxySettings = proxySettings;
        this.httpClientFactory = httpClientFactory;
        this.webProxyManager = webProxyManager;
    }

    /// <summary>
    /// Headers for RequestAsync only, none by default; RequestFileAsync takes its headers from its
    /// caller instead.
    /// </summary>
    protected virtual IList<(string Key, string Value)> GetHeaders()
    {
        return new List<(string Key, string Value)>();
    }

    protected Uri CreateEndpointUri(string path, IEnumerable<(string Name, string Value)> queryParameters = null)
    {
        var uriBuilder = new UriBuilder(endpoint);
        uriBuilder.Path += path;

        // Pairs are joined as given, without escaping: [("a","1"),("b","2")] gives "a=1&b=2", and
        // a null or empty sequence leaves the query as it is.
        var query = queryParameters == null ? "" : string.Join("&", queryParameters.Select(parameter => parameter.Name + "=" + parameter.Value));
        if (query.Length > 0)
        {
            // UriBuilder.Query keeps its leading '?' when read, so it is trimmed before joining.
            var existing = uriBuilder.Query.TrimStart('?');
            // An endpoint that already carries "?x=0" ends up with "x=0&a=1&b=2".
            uriBuilder.Query = existing.Length == 0 ? query : existing + "&" + query;
        }

        return uriBuilder.Uri;
    }

    protected async Task<Result<TData>> RequestAsync<TData>(Uri uri, CancellationToken cancellationToken = default)
    {
        var response = await SendAsync(uri, GetHeaders(), cancellationToken).ConfigureAwait(false);
        if (response.Failed)
            return Result.Failure<TData>(response.Exception);

        // The response is disposed once the body is read, whether deserialization succeeds or not.
        using (var httpResponse = response.Value)
        {
            try
            {
                var json = await httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
                // The deserialized value converts to a successful Result; a read or JSON error is
                // wrapped in ServiceResponseException below.
                return JsonSerializer.Deserialize<TData>(json, serializerOptions);
            }
            catch (Exception exception)
            {
                return Result.Failure<TData>(new ServiceResponseException(serviceDisplayName, exception));
            }
        }
    }

    /// <summary>
    /// The caller owns the returned stream and must dispose it.
    /// </summary>
    protected async Task<Result<Stream>> RequestFileAsync(Uri uri, IEnumerable<(string Key, string Value)> headers)
    {
        // Sent without cancellation. The response is not disposed here, because the returned
        // stream reads from its content.
        var response = await SendAsync(uri, headers, CancellationToken.None).ConfigureAwait(false);
        if (response.Failed)
            return Result.Failure<Stream>(response.Exception);

        try
        {
            return await response.Value.Content.ReadAsStreamAsync().ConfigureAwait(false);
        }
        catch (Exception exception)
        {
            return Result.Failure<Stream>(new ServiceResponseException(serviceDisplayName, exception));
        }
    }

    private async Task<Result<HttpResponseMessage>> SendAsync(Uri uri, IEnumerable<(string Key, string Value)> headers, CancellationToken cancellationToken)
    {
        try
        {
            var response = await SendOnceAsync(uri, headers, cancellationToken).ConfigureAwait(false);
            if (response.StatusCode == HttpStatusCode.ProxyAuthenticationRequired && proxySettings != null)
            {
                // The proxy asked for credentials: the ones of these settings are given to every
                // client, and the request is sent once more.
                response.Dispose();
                webProxyManager.SetDefaultCredentials(proxySettings.UserName, proxySettings.Password);
                // The second response is used as it is; a further 407 falls to the default case
                // below.
                response = await SendOnceAsync(uri, headers, cancellationToken).ConfigureAwait(false);
            }

            // Only 200 OK is processed; other success codes such as 204 fall through to
            // ServiceConnectionException.
            switch (response.StatusCode)
            {
                // The only path that returns the response undisposed; the caller then owns it.
                case HttpStatusCode.OK:
                    return response;
                case HttpStatusCode.Gone:
                    response.Dispose();
                    return Result.Failure<HttpResponseMessage>(new ServiceGoneException(serviceDisplayName));
                default:
                    response.Dispose();
                    return Result.Failure<HttpResponseMessage>(new ServiceConnectionException(serviceDisplayName, response.StatusCode, response.ReasonPhrase));
            }
        }
        catch (Exception exception)
        {
            // Transport errors and cancellation come back unwrapped, unlike the status-code
            // failures above.
            return Result.Failure<HttpResponseMessage>(exception);
        }
    }

    /// <summary>
    /// A new request is built on each call because an HttpRequestMessage can be sent only once,
    /// which the 407 retry needs. TryAddWithoutValidation lets a header that strict parsing would
    /// reject still be sent, and a null header list counts as empty.
    /// </summary>
    private Task<HttpResponseMessage> SendOnceAsync(Uri uri, IEnumerable<(string Key, string Value)> headers, CancellationToken cancellationToken)
    {
        var request = new HttpRequestMessage(HttpMethod.Get, uri);
        if (!string.IsNullOrEmpty(userAgent))
            request.Headers.TryAddWithoutValidation("User-Agent", userAgent);
        foreach (var header in headers ?? Enumerable.Empty<(string Key, string Value)>())
            request.Headers.TryAddWithoutValidation(header.Key, header.Value);

        return httpClientFactory.Create().SendAsync(request, cancellationToken);
    }
}
