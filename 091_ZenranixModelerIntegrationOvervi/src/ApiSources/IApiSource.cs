/*
 * A place where APIs can be searched and loaded. Search takes a query, an includeDev flag and a
 * moreId string. LoadApi fetches one API with its contracts, LoadAllVersions lists the versions
 * relevant to a consumer, and CreateSourceApi converts a found Api. Every operation returns a
 * Result, so callers receive failures as values.
 */
using JetBrains.Annotations;
using Zenranix.Modeler.IntegrationOverview.ApiSearchResults;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Common;

namespace Zenranix.Modeler.IntegrationOverview.ApiSources
{
    [PublicAPI]
    [RegisterAll]
    public interface IApiSource
    {
        ApiSourceIdentifier ApiSourceIdentifier { get; }

        Task<Result<ApiSearchResult>> Search(string query, bool includeDev, string moreId);

        Task<Result<LoadApiResult>> LoadApi(string apiIdentifier, CancellationToken cancellationToken = default);

        Task<Result<IEnumerable<Api>>> LoadAllVersions(IApiConsumer apiConsumer, CancellationToken cancellationToken = default);
        
        Result<SourceApi> CreateSourceApi(Api api);
    }
}
