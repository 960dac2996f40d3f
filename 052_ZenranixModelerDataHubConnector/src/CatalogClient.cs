/*
 * Wraps the Data Hub catalog REST API as a bearer-token client that builds request URIs, checks
 * its inputs and returns each reply as a Result. Every request carries the same headers, built by
 * GetHeaders from the access token given at construction. Calls with empty or unparsable input
 * return a completed failed (or empty) Result without touching the network. Two families share the
 * transport: the paged, cancellable calls over the new catalog models, and the pane's calls, which
 * take plain strings. Icons are either read fully into bytes or handed over as an open stream the
 * caller must close.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.DataHubConnector.Catalog;
using Zenranix.Modeler.DataHubConnector.CatalogNew;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Network;
using Zenranix.Modeler.Utility.Network.Rest;
using Zenranix.Modeler.Utility.Rest;

namespace Zenranix.Modeler.DataHubConnector;

/// <summary>
/// Two SearchAsync overloads differ by the paging arguments and by the model they return, so
/// callers choose the model by choosing the overload.
/// </summary>
public interface ICatalogClient
{
    Task<Result<SearchResponse>> SearchAsync(string query, bool productionEndpointsOnly, int limit, int offset);
    Task<Result<ServiceVersionsResponse>> GetServiceVersionsAsync(string appUuid, string serviceName, CancellationToken cancellationToken = default);
    Task<Result<EndpointResponse>> GetEndpointByUriAsync(Uri uri, CancellationToken cancellationToken = default);
    Task<Result<byte[]>> GetApplicationIconAsync(Uri iconUri);

    // The calls of the Data Hub pane (023 DataHubDataManager, DataHubAuthorizationManager), over the
    // catalog's Data Hub records.
    Task<Result<SearchResults>> SearchAsync(string query, bool productionEndpointsOnly);
    Task<Result<ServiceDetails>> GetServiceDetailsAsync(string serviceDetailsUrl);
    Task<Result<GetEndpointsResponse>> GetAllEndpointsAsync(string applicationId, string serviceName);
    Task<bool> CheckAccessAsync();
    Task<Result<Stream>> DownloadApplicationIconAsync(string iconUrl);
}


/// <summary>
/// Holds no per-request state beyond the token, so one instance can serve consecutive calls from
/// both families of methods.
/// </summary>
public class CatalogClient : SystemTextJsonRestClientBase, ICatalogClient
{
    /// <summary>
    /// The token is only turned into plain text when a request's headers are built, not stored
    /// unprotected here.
    /// </summary>
    private readonly SecureString _accessToken;

    public CatalogClient(string endpoint, string userAgent, SecureString accessToken, ProxySettings proxySettings, IHttpClientFactory httpClientFactory, IWebProxyManager webProxyManager)
        : base("Catalog", endpoint, userAgent, proxySettings, httpClientFactory, webProxyManager)
    {
        _accessToken = accessToken;
    }

    /// <summary>
    /// Overrides the base headers so every request made through the base class carries the user's
    /// token; icon downloads pass these headers explicitly to RequestFileAsync.
    /// </summary>
    protected override IList<(string Key, string Value)> GetHeaders()
    {
        var headers = base.GetHeaders();
        headers.Add(("Authorization", "Bearer " + _accessToken.ToUnsecuredString()));
        return headers;
    }

    public Task<Result<SearchResponse>> SearchAsync(string query, bool productionEndpointsOnly, int limit, int offset)
    {
        // An empty query returns a fresh empty result without a round trip, so a cleared search
        // box shows no results rather than an error.
        if (string.IsNullOrEmpty(query))
            return Task.FromResult(Result.Success(SearchResponse.Empty));

        var parameters = new[]
        {
            ("query", WebUtility.UrlEncode(query)),
            ("productionEndpointsOnly", productionEndpointsOnly.ToLowerString()),
            ("limit", limit.ToLowerString()),
            ("offset", offset.ToLowerString())
        };

        // Paging is the caller's job: for example, limit 20 and offset 40 ask for the third page
        // of twenty.
        var uri = CreateEndpointUri("data", parameters);
        return RequestAsync<SearchResponse>(uri);
    }

    public Task<Result<ServiceVersionsResponse>> GetServiceVersionsAsync(string appUuid, string serviceName, CancellationToken cancellationToken = default)
    {
        // Both parts are inserted into the path as-is, so an empty one would change which resource
        // the path names; this check fails early instead.
        if (string.IsNullOrEmpty(appUuid) || string.IsNullOrEmpty(serviceName))
            return Task.FromResult(Result.Failure<ServiceVersionsResponse>((LocalizableString)"App UUID or Service Name is empty."));

        var uri = CreateEndpointUri($"applications/{appUuid}/services/{serviceName}");
        return RequestAsync<ServiceVersionsResponse>(uri, cancellationToken);
    }

    /// <summary>
    /// The uri is used as given, so it must already be a full catalog address, such as an endpoint
    /// link taken from an earlier reply.
    /// </summary>
    public Task<Result<EndpointResponse>> GetEndpointByUriAsync(Uri uri, CancellationToken cancellationToken = default)
    {
        return RequestAsync<EndpointResponse>(uri, cancellationToken);
    }

    public async Task<Result<byte[]>> GetApplicationIconAsync(Uri iconUri)
    {
        // Passes this client's headers so the icon request is authorised like the others.
        var streamResult = await RequestFileAsync(iconUri, GetHeaders()).ConfigureAwait(false);
        // Reading the whole stream into bytes lets the caller keep the icon without owning an open
        // connection, unlike DownloadApplicationIconAsync.
        return await streamResult.Then(async stream =>
        {
            try
            {
                return await RestServiceUtil.ToByteArrayAsync(stream);
            }
            finally
            {
                // The stream is disposed even if copying throws, so the response connection is
                // released (synchronously: net48's Stream has no DisposeAsync).
                streamResult.Value.Dispose();
            }
        });
    }

    public Task<Result<SearchResults>> SearchAsync(string query, bool productionEndpointsOnly)
    {
        if (string.IsNullOrEmpty(query))
            return Task.FromResult(Result.Success(SearchResults.Empty));

        var parameters = new[]
        {
            ("query", WebUtility.UrlEncode(query)),
            ("productionEndpointsOnly", productionEndpointsOnly.ToLowerString())
        };
        // Same catalog resource as the paged overload, read into the pane's model and without
        // limit or offset.
        return RequestAsync<SearchResults>(CreateEndpointUri("data", parameters));
    }

    /// <summary>
    /// The url is the absolute catalog address of the service's details (its "Self" or "Catalog" link).
    /// </summary>
    public Task<Result<ServiceDetails>> GetServiceDetailsAsync(string serviceDetailsUrl)
    {
        // Only absolute URLs pass; a relative link such as "services/abc" fails here rather than
        // being resolved against the catalog endpoint.
        if (!Uri.TryCreate(serviceDetailsUrl, UriKind.Absolute, out var uri))
            return Task.FromResult(Result.Failure<ServiceDetails>((LocalizableString)"The service details location is not a valid URL."));

        return RequestAsync<ServiceDetails>(uri);
    }

    public Task<Result<GetEndpointsResponse>> GetAllEndpointsAsync(string applicationId, string serviceName)
    {
        // Uses the same path as GetServiceVersionsAsync, but reads the reply into the pane's
        // endpoint model.
        if (string.IsNullOrEmpty(applicationId) || string.IsNullOrEmpty(serviceName))
            return Task.FromResult(Result.Failure<GetEndpointsResponse>((LocalizableString)"App UUID or Service Name is empty."));

        return RequestAsync<GetEndpointsResponse>(CreateEndpointUri($"applications/{applicationId}/services/{serviceName}"));
    }

    /// <summary>
    /// The signed-in user has access when the catalog answers a request made with the user's token.
    /// </summary>
    public async Task<bool> CheckAccessAsync()
    {
        // Asks for a single record to keep the probe small; any failure, whether a rejected token
        // or a network error, is reported as no access.
        var result = await RequestAsync<SearchResults>(CreateEndpointUri("data", new[] { ("limit", "1") })).ConfigureAwait(false);
        return result.Successful;
    }

    /// <summary>
    /// The caller owns the returned stream and must close it.
    /// </summary>
    public Task<Result<Stream>> DownloadApplicationIconAsync(string iconUrl)
    {
        // Rejects anything that is not an absolute URL before a request is made, returning a
        // failed Result that carries no stream.
        if (!Uri.TryCreate(iconUrl, UriKind.Absolute, out var uri))
            return Task.FromResult(Result.Failure<Stream>((LocalizableString)"The icon location is not a valid URL."));

        return RequestFileAsync(uri, GetHeaders());
    }
}
