/*
 * Connects the integration overview to a catalog service: it searches page by page, loads one
 * endpoint with its contracts, lists every endpoint of a service across its versions, and builds a
 * source API record from an Api. Each public catalog operation first checks that a user is signed
 * in, then gets a client from the factory. Catalog responses (search data, endpoint responses,
 * service versions) are mapped into Api objects by the Convert overloads, and the related catalog
 * objects are attached through the Set calls. Searches are timed and reported as analytics events.
 * Paging state lives only in the MoreId string, which holds the next offset.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.DataHubConnector;
using Zenranix.Modeler.DataHubConnector.CatalogNew;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.IntegrationOverview.ApiSearchResults;
using Zenranix.Modeler.IntegrationOverview.Catalog;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Network;
using Zenranix.Modeler.Utility.Network.Rest;
using Zenranix.Modeler.Utility.Rest;
using CatalogNew = Zenranix.Modeler.DataHubConnector.CatalogNew;
using Contract = Zenranix.Modeler.IntegrationOverview.ApiSearchResults.Contract;
using Document = Zenranix.Modeler.IntegrationOverview.ApiSearchResults.Document;
using Environment = Zenranix.Modeler.DataHubConnector.CatalogNew.Environment;
using Entity = Zenranix.Modeler.DataHubConnector.CatalogNew.Entity;

namespace Zenranix.Modeler.IntegrationOverview.ApiSources.Catalog
{
    /// <summary>
    /// Depends on three injected collaborators, which are kept in readonly fields and never
    /// reassigned.
    /// </summary>
    [Utility.Service]
    internal class CatalogApiSource : IApiSource
    {
        public CatalogApiSource(IAnalyticsEventManager analyticsEventManager, ICatalogClientFactory catalogClientFactory, ISignInManager signInManager)
        {
            _analyticsEventManager = analyticsEventManager;
            _catalogClientFactory = catalogClientFactory;
            _signInManager = signInManager;
            // The identifier is fixed per instance, with the name "Catalog" and the version
            // "5.0.0".
            ApiSourceIdentifier = new ApiSourceIdentifier("Catalog", "5.0.0");
        }

        public ApiSourceIdentifier ApiSourceIdentifier { get; }

        /// <summary>
        /// Paging works by offset: MoreId carries the next offset as text. For 45 total results,
        /// the calls go offset 0 → MoreId "20", then 20 → "40", then 40 → 60, which exceeds 45, so
        /// MoreId is null and paging stops.
        /// </summary>
        public async Task<Result<ApiSearchResult>> Search(string query, bool includeDev, string? moreId)
        {
            if (!_signInManager.IsUserSignedIn)
            {
                return Result.Failure<ApiSearchResult>(new NotSignedInException("No user is signed in"));
            }

            // A missing or unparseable moreId starts from the first page.
            var offset = ParseMoreId(moreId);

            var catalogClient = await _catalogClientFactory.CreateAsync();
            var response = await Search(catalogClient, query, includeDev, offset);

            return response.Then(searchResponse =>
            {
                // Convert is lazy; the items are produced only when ToList runs below.
                var apis = Convert(searchResponse.Data);
                var newOffset = offset + PAGE_SIZE;
                // Result-level AdditionalProperties come from the search response itself, not from
                // the individual items.
                return new ApiSearchResult(new ApiSearchResultDetails(ApiSourceIdentifier)
                        { AdditionalProperties = response.Value.AdditionalProperties })
                    { Apis = apis.ToList(), MoreId = newOffset > searchResponse.TotalResults ? null : newOffset.ToString() };
            });
        }

        /// <summary>
        /// Returns 0 for null, empty or non-numeric input, such as "abc". Otherwise it returns the
        /// parsed number, so "40" gives 40.
        /// </summary>
        private static int ParseMoreId(string? moreId)
        {
            return string.IsNullOrEmpty(moreId) || !int.TryParse(moreId, out var newOffset) ? 0 : newOffset;
        }

        /// <summary>
        /// An iterator, so each Api is built only as the caller enumerates it. Application and
        /// environment objects are attached in addition to the copied scalar fields.
        /// </summary>
        private static IEnumerable<Api> Convert(IEnumerable<Data> datas)
        {
            foreach (var data in datas)
            {
                var api = new Api(data.Name, data.ServiceType)
                {
                    Id = data.Uuid, LoadMoreId = data.GetSelfUri(), Description = data.Description,
                    Icon = data.Application.Icon, Environment = data.Environment.Name, Validated = data.Validated,
                    Version = data.Version, AdditionalProperties = data.AdditionalProperties
                };
                api.SetApplication(data.Application);
                api.SetEnvironment(data.Environment);

                yield return api;
            }
        }

        /// <summary>
        /// Accepts two identifier forms: an absolute URI, which is loaded directly, or a string
        /// that CatalogApiConsumer can split into application id, service name and endpoint id. Any
        /// other string yields a localized failure naming the id.
        /// </summary>
        public async Task<Result<LoadApiResult>> LoadApi(string endpointId, CancellationToken cancellationToken = default)
        {
            if (!_signInManager.IsUserSignedIn)
            {
                return Result.Failure<LoadApiResult>(new NotSignedInException("No user is signed in"));
            }

            var catalogClient = await _catalogClientFactory.CreateAsync();
            // The URI form is tried first, so an id that parses as an absolute URI never reaches
            // the details parser.
            if (Uri.TryCreate(endpointId, UriKind.Absolute, out var endpointUri))
            {
                return await LoadApiByUri(catalogClient, endpointUri, cancellationToken).ConfigureAwait(false);
            }

            if (CatalogApiConsumer.TryGetEndpointDetails(endpointId, out var result))
            {
                return await LoadApiByEndpointDetails(
                    catalogClient,
                    result.ApplicationId,
                    result.ServiceName,
                    result.EndpointId,
                    cancellationToken);
            }

            return Result.Failure<LoadApiResult>((LocalizableString)"Cannot parse endpointId '{0}'", endpointId);
        }

        public async Task<Result<IEnumerable<Api>>> LoadAllVersions(IApiConsumer apiConsumer, CancellationToken cancellationToken = default)
        {
            if (!_signInManager.IsUserSignedIn)
            {
                return Result.Failure<IEnumerable<Api>>(new NotSignedInException("No user is signed in"));
            }

            var catalogClient = await _catalogClientFactory.CreateAsync();
            // Other consumer types throw an InvalidCastException here instead of returning a
            // failed result.
            var catalogApiConsumer = (CatalogApiConsumer)apiConsumer;
            var serviceVersionsResult = await catalogClient.GetServiceVersionsAsync(
                catalogApiConsumer.ApplicationId, catalogApiConsumer.ServiceName, cancellationToken);
            
            // The Apis come back ordered by the most recently updated endpoint, as arranged in
            // Convert(ServiceVersionsResponse).
            return serviceVersionsResult.Then(Convert);
        }

        /// <summary>
        /// Missing application uuid, version or catalog URL become empty strings. The environment
        /// type is parsed from the Api's stored environment type string.
        /// </summary>
        public Result<SourceApi> CreateSourceApi(Api api)
        {
            var sourceApi = new CatalogApi(null!)
            {
                EndpointId = api.Id, ApplicationId = api.ApplicationUuid() ?? "", Version = api.Version ?? "",
                EnvironmentType = EnvironmentTypeParser.FromString(api.EnvironmentType()),
                ViewInCatalogUrl = api.CatalogUrl() ?? "", Validated = api.Validated
            };

            return sourceApi;
        }

        /// <summary>
        /// Fetches all versions of the service and converts them to Apis. It then picks the one
        /// whose Id equals endpointId, or fails with "No endpoint found". Next it parses that Api's
        /// self URI (LoadMoreId) as an absolute URI, or fails with "Endpoint URI not found".
        /// Finally it loads by that URI, so both lookup forms end in the same request.
        /// </summary>
        private static async Task<Result<LoadApiResult>> LoadApiByEndpointDetails(ICatalogClient catalogClient, string applicationId, string serviceName,
            string endpointId, CancellationToken cancellationToken = default)
        {
            return await (await catalogClient.GetServiceVersionsAsync(applicationId, serviceName, cancellationToken)) 
                .Select(serviceVersions => (serviceVersions, apis: Convert(serviceVersions)))
                .SelectMany(a => a.apis.FirstOrFailure(api => api.Id == endpointId, "No endpoint found with id {0}".I18n(endpointId)), (a, api) => (a.serviceVersions, api))
                .SelectMany(a => Result.Conditional(Uri.TryCreate(a.api.LoadMoreId, UriKind.Absolute, out var uri), uri, (LocalizableString)"Endpoint URI not found"), (a, uri) => uri)
                .Then(async uri => await LoadApiByUri(catalogClient, uri, cancellationToken));
        }

        /// <summary>
        /// When the endpoint has no service version, the result carries only the response's
        /// AdditionalProperties, with no Api and no contracts.
        /// </summary>
        private static async Task<Result<LoadApiResult>> LoadApiByUri(ICatalogClient catalogClient, Uri endpoint, CancellationToken cancellationToken = default)
        {
            var response = await catalogClient.GetEndpointByUriAsync(endpoint, cancellationToken).ConfigureAwait(false);
            return response.Then(response =>
            {
                if (response.ServiceVersion != null)
                {
                    // Only entities that are non-null and not marked unvalidated contribute, each
                    // one turned into a remote id string.
                    var entityUuids = response.ServiceVersion.Entities
                        .SelectNotNull(ToRemoteId)
                        .Select(r => r.GetRemoteIdAsString());

                    var api = new Api(response.ServiceVersion.Service.Name, response.ServiceVersion.Type)
                    {
                        Id = response.Uuid, LoadMoreId = response.GetSelfUri(),
                        Description = response.ServiceVersion.Description,
                        Icon = response.Environment.Application.Icon, Environment = response.Environment.Name,
                        Validated = response.Validated, Version = response.ServiceVersion.Version,
                        AdditionalProperties = response.AdditionalProperties
                    };

                    api.SetServiceVersion(response.ServiceVersion);
                    api.SetEnvironment(response.Environment);
                    api.SetApplication(response.Environment.Application);
                    api.SetLocation(response.Location);
                    api.SetValidatedEntities(entityUuids);
                    // The icon bytes are fetched inside this synchronous mapping by waiting on the
                    // task's Result, which blocks until the icon request finishes.
                    api.SetIconBytes(ApplicationIconFromIconUrl(api.Icon));
                    return new LoadApiResult
                    {
                        Api = api, Contracts = response.ServiceVersion.Contracts.Select(Convert).ToArray()
                    };
                }

                return new LoadApiResult { AdditionalProperties = response.AdditionalProperties };

                // Returns null when the URL is missing or is not an absolute URI, so no request is
                // made.
                byte[]? ApplicationIconFromIconUrl(string? url)
                {
                    if (url != null && Uri.TryCreate(url, UriKind.Absolute, out var uri))
                    {
                        return catalogClient.GetApplicationIconAsync(uri).Result.Value;
                    }

                    return null;
                }
            });
        }

        /// <summary>
        /// Copies the contract fields and converts each document through the Document overload
        /// below.
        /// </summary>
        private static Contract Convert(CatalogNew.Contract contract)
        {
            return new Contract()
            {
                Documents = contract.Documents.Select(Convert).ToList(),
                Type = contract.Type,
                SpecificationVersion = contract.SpecificationVersion,
                AdditionalProperties = contract.AdditionalProperties
            };
        }

        private static Document Convert(CatalogNew.Document document) => new(document.Contents)
        {
            AdditionalProperties = document.AdditionalProperties
        };

        /// <summary>
        /// Flattens versions into one Api per (version, endpoint) pair. Versions with null
        /// Endpoints are skipped, and null Versions gives an empty sequence. Sorting is by endpoint
        /// LastUpdated across all versions: if version 1 has endpoint A updated later than version
        /// 2's endpoint B, then A comes first.
        /// </summary>
        private static IEnumerable<Api> Convert(ServiceVersionsResponse response)
        {
            if (response.Versions == null)
            {
                return Array.Empty<Api>();
            }

            return response.Versions.Where(version => version.Endpoints != null)
                .SelectMany(version => version.Endpoints!, (version, endpoint) => (version, endpoint))
                .OrderByDescending(a => a.endpoint.LastUpdated)
                .Select(a => Convert(a.version, a.endpoint));

            // Takes the service name and application icon from the outer response and the rest
            // from the version and endpoint. The location comes from the endpoint's environment.
            Api Convert(ServiceVersionWithEndpoints version, Endpoint endpoint)
            {
                var api = new Api(response.Name, version.Type)
                {
                    Id = endpoint.Uuid, LoadMoreId = endpoint.GetSelfUri(),
                    Description = version.Description, Icon = response.Application.Icon,
                    Environment = endpoint.Environment.Name, Validated = endpoint.Validated, Version = version.Version,
                    AdditionalProperties = endpoint.AdditionalProperties
                };

                api.SetServiceVersion(version);
                api.SetEnvironment(endpoint.Environment);
                api.SetApplication(response.Application);
                api.SetLocation(endpoint.Environment.Location);

                return api;
            }
        }

        /// <summary>
        /// Entities explicitly marked Validated = false are skipped. Null entities are skipped
        /// as well.
        /// </summary>
        private static RemoteId? ToRemoteId(Entity? entity) => entity is null or { Validated: false } ? null : RemoteId.Create(entity.EntitySetName, entity.EntityTypeName);

        /// <summary>
        /// The stopwatch covers only the SearchAsync call. includeDev is negated before being
        /// passed. Every outcome, including failures, is reported before the response is returned
        /// unchanged.
        /// </summary>
        private async Task<Result<SearchResponse>> Search(ICatalogClient client, string query, bool includeDev, int offset)
        {
            var stopwatch = Stopwatch.StartNew();
            var response = await client.SearchAsync(query, !includeDev, PAGE_SIZE, offset);
            var duration = stopwatch.ElapsedMilliseconds;

            RegisterCatalogSearchedEvent(response, duration);
            return response;
        }

        private void RegisterCatalogSearchedEvent(Result<SearchResponse> searchResult, long duration)
        {
            // A failed result maps to Failure, with an HTTP status code only when the exception is
            // an HttpResponseException. A success with more than zero TotalResults maps to
            // NonEmpty, and anything else maps to Empty.
            var (status, statusCode, errorMessage) = searchResult switch
            {
                { Failed: true } => (CatalogSearchedStatus.Failure,
                    (searchResult.Exception as HttpResponseException)?.HttpStatusCode,
                    searchResult.ErrorMessage),
                { Value.TotalResults: > 0 } => (CatalogSearchedStatus.NonEmpty, null, ""),
                _ => (CatalogSearchedStatus.Empty, null, "")
            };

            var searchedEvent = new CatalogSearchedEvent(status, duration, statusCode, errorMessage);
            // The manager receives a factory lambda that returns the event already built above.
            _analyticsEventManager.SendEvent(() => searchedEvent);
        }
        
        private readonly IAnalyticsEventManager _analyticsEventManager;
        private readonly ICatalogClientFactory _catalogClientFactory;
        private readonly ISignInManager _signInManager;

        /// <summary>
        /// Used both as the page size requested from the catalog and as the step added to the
        /// offset for the next MoreId.
        /// </summary>
        private const int PAGE_SIZE = 20;
    }
}
