/*
 * Checks every API source for newer versions of the APIs consumed in a project. Consumers from all
 * providers are grouped by source identifier. Each source then loads the API of every consumer
 * grouped under its identifier, and the loaded result is written back to that consumer.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;
using Zenranix.Modeler.IntegrationOverview.ApiSearchResults;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.IntegrationOverview.ApiSources;

[Service]
public class ApiUpdater : IApiUpdater
{
    private readonly IEnumerable<IApiSource> apiSources;
    private readonly IEnumerable<IApiConsumersProvider> consumedApisProviders;

    public ApiUpdater(IEnumerable<IApiSource> apiSources, IEnumerable<IApiConsumersProvider> consumedApisProviders)
    {
        this.apiSources = apiSources;
        this.consumedApisProviders = consumedApisProviders;
    }

    public Task RaiseApiUpdates(IProject project, IJobExecutionContext context)
    {
        try
        {
            var apiConsumersBySource = new Dictionary<ApiSourceIdentifier, IList<IApiConsumer>>();

            foreach (var consumedApisProvider in consumedApisProviders)
            {
                EnumerableUtil.ForEach(consumedApisProvider.GetApiConsumers(project), api =>
                {
                    apiConsumersBySource.GetOrCreate(api.ApiSourceIdentifier, () => new List<IApiConsumer>()).Add(api);
                });
            }

            var updateTasks = apiSources
                .Select(apiSource => new
                {
                    apiSource,
                    apiConsumers = apiConsumersBySource.GetOrDefault(apiSource.ApiSourceIdentifier, new List<IApiConsumer>())
                })
                .SelectMany(a => a.apiConsumers, (a, api) => new { a.apiSource, api })
                .Select(a => new { a.api, loaded = a.apiSource.LoadApi(a.api.ApiIdentifier, context.CancellationToken) })
                .Select(itemSection => itemSection.loaded
                    .ContinueWith(result => itemSection.api.SetMostRecentVersion(result.Result)));

            // Task.WhenAll enumerates the lazy query here, so the LoadApi calls start inside the
            // try. Consumers whose identifier matches no source are never loaded. A load that
            // fails later makes result.Result throw in its continuation and faults this task
            // without reaching the catch.
            return Task.WhenAll(updateTasks);
        }
        catch (Exception ex)
        {
            context.SetFailure("An error occurred while retrieving updates for API consumers", ex);
            return Task.FromException(ex);
        }
    }
}
