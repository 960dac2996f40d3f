/*
 * Keeps a concurrent cache of service endpoints for the open project and refreshes it from the
 * catalog on demand. Consumers register the endpoint descriptors they want, one list per consumer
 * type. Refresh merges those lists and asks the update retriever for changes against the cached
 * endpoints. It applies the result to the cache, then raises one ServiceChanged per affected
 * service and finally CacheUpdated. Refreshing happens only while a project is set and refresh is
 * enabled, and an interlocked counter lets one refresh run at a time. Subscriber exceptions are
 * logged, not propagated.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;


namespace Zenranix.Modeler.DataHub.Catalog
{
    [Service]
    public class DataHubServiceCache : IDataHubServiceCache
    {
        private bool refreshEnabled = true;
        /// <summary>
        /// Counts the callers currently inside the refresh gate; a value of 1 means a refresh is
        /// running.
        /// </summary>
        private int requestedRefreshCounter;

        /// <summary>
        /// Each consumer type owns one slot, so a later UpdateFor call from the same type replaces
        /// its earlier list instead of adding to it.
        /// </summary>
        private readonly ConcurrentDictionary<Type, List<EndpointDescriptor>> requestedEndpointsPerConsumer =
            new ConcurrentDictionary<Type, List<EndpointDescriptor>>();

        /// <summary>
        /// Keyed by endpoint id with EndpointDescriptor.EndpointIdEqualityComparer, so the indexer,
        /// removals and updates all compare ids through that comparer.
        /// </summary>
        private readonly ConcurrentDictionary<string, ServiceEndpoint> cachedServiceEndpoints =
            new ConcurrentDictionary<string, ServiceEndpoint>(EndpointDescriptor.EndpointIdEqualityComparer);

        public DataHubServiceCache(IDataHubServiceCacheUpdateRetriever updateRetriever, ILogManager logManager)
        {
            this.Logger = logManager.GetCurrentClassLogger();
            this.UpdateRetriever = updateRetriever;
        }

        private ILogger Logger { get; }
        private IDataHubServiceCacheUpdateRetriever UpdateRetriever { get; }
        private IProject Project { get; set; }

        public event ServiceChangedHandler ServiceChanged;
        public event CacheUpdatedHandler CacheUpdated;
        public event CacheRefreshRequestedHandler CacheRefreshRequested;
        public event CacheDisabledHandler CacheDisabled;
        public bool IsEnabled => this.refreshEnabled && this.Project != null;
        /// <summary>
        /// Recomputed on every access as the union of all consumers' lists, with duplicates removed
        /// by EndpointDescriptor.EqualityComparer. For example, [A, B] and [B, C] yield [A, B, C].
        /// </summary>
        private IReadOnlyList<EndpointDescriptor> RequestedEndpoints =>
            this.requestedEndpointsPerConsumer
                .Values
                .SelectMany(contract => contract)
                .Distinct(EndpointDescriptor.EqualityComparer)
                .ToList();


        public ServiceEndpoint this[string endpointId] {
            get {
                this.cachedServiceEndpoints.TryGetValue(endpointId, out var serviceEndpoint);
                return serviceEndpoint;
            }
        }

        public void SetProject(IProject project)
        {
            if (project == null)
            {
                this.ClearProject();
                return;
            }

            this.Project = project;
        }

        /// <summary>
        /// Unlike DisableRefresh, this also forgets every consumer's requested endpoints, and
        /// CacheDisabled fires after Project is already null.
        /// </summary>
        public void ClearProject()
        {
            this.Project = null;
            this.requestedEndpointsPerConsumer.Clear();
            this.cachedServiceEndpoints.Clear();
            this.RaiseCacheDisabled();
        }

        /// <summary>
        /// Keeps the project and the requested endpoints but empties the cache, and CacheDisabled
        /// receives the current project.
        /// </summary>
        public void DisableRefresh()
        {
            this.refreshEnabled = false;
            this.cachedServiceEndpoints.Clear();
            this.RaiseCacheDisabled();
        }

        public void EnableRefresh()
        {
            // Does not start a refresh, so the cache stays empty until the next Refresh call.
            this.refreshEnabled = true;
        }

        public void UpdateFor<TTypeOfConsumer>(IEnumerable<EndpointDescriptor> serviceIdentifiers)
        {
            var type = typeof(TTypeOfConsumer);
            this.requestedEndpointsPerConsumer[type] = serviceIdentifiers.ToList();
        }

        public void StopUpdatingFor<TTypeOfConsumer>()
        {
            var type = typeof(TTypeOfConsumer);
            if (this.requestedEndpointsPerConsumer.ContainsKey(type))
            {
                this.requestedEndpointsPerConsumer.TryRemove(type, out _);
            }
        }

        public async Task Refresh()
        {
            using (var cancellationTokenSource = new CancellationTokenSource())
            {
                await this.Refresh(cancellationTokenSource.Token);
            }
        }

        public async Task Refresh(CancellationToken cancellationToken)
        {
            // A second caller arriving during a refresh returns at once without waiting. IsEnabled
            // is checked first, so a disabled cache never takes the gate.
            if (!this.IsEnabled || !this.AcquireRefreshLock())
            {
                return;
            }

            try
            {
                this.RaiseCacheRefreshRequested(cancellationToken);

                var update = await this.UpdateRetriever.GetUpdateFromCatalog(
                    this.RequestedEndpoints,
                    this.cachedServiceEndpoints.Values.ToList(),
                    cancellationToken);

                // The cache is updated before any event is raised, so handlers reading the indexer
                // already see the new endpoints. If cancellation arrives during the events, the
                // cache keeps the update and the remaining events are skipped.
                this.UpdateInternalCache(update);
                this.RaiseUpdateEvents(update, cancellationToken);
            }
            finally
            {
                // Released in finally, so a failed or cancelled retrieval never leaves the gate
                // closed for later refreshes.
                this.ReleaseRefreshLock();
            }
        }

        private void RaiseUpdateEvents(DataHubServiceCacheUpdateData updateData, CancellationToken cancellationToken)
        {
            StopRefreshIfTokenIsCancelled(cancellationToken);

            var affectedServices = GetChangesForServices(updateData);
            foreach (var service in affectedServices)
            {
                StopRefreshIfTokenIsCancelled(cancellationToken);
                this.RaiseServiceEndpointsChanged(service);
            }

            StopRefreshIfTokenIsCancelled(cancellationToken);
            this.RaiseCacheUpdated();
            StopRefreshIfTokenIsCancelled(cancellationToken);
        }

        private void UpdateInternalCache(DataHubServiceCacheUpdateData update)
        {
            // Removals run before changes, so an endpoint listed as both unavailable and changed
            // ends up cached with its new value.
            foreach (var unavailableEndpoint in update.UnavailableEndpoints)
            {
                this.cachedServiceEndpoints.TryRemove(unavailableEndpoint.endpointId, out _);
            }

            foreach (var changedEndpoint in update.ChangedServiceEndpoints)
            {
                this.cachedServiceEndpoints[changedEndpoint.EndpointId] = changedEndpoint;
            }
        }

        private bool AcquireRefreshLock()
        {
            // Only the caller that moves the counter from 0 to 1 wins. With a refresh running, the
            // counter goes from 1 to 2; this caller then undoes its increment back to 1 and gets
            // false.
            if (Interlocked.Increment(ref this.requestedRefreshCounter) == 1)
            {
                return true;
            }

            Interlocked.Decrement(ref this.requestedRefreshCounter);
            return false;
        }

        private void ReleaseRefreshLock()
        {
            Interlocked.Decrement(ref this.requestedRefreshCounter);
        }

        private static void StopRefreshIfTokenIsCancelled(CancellationToken cancellationToken)
        {
            if (!cancellationToken.IsCancellationRequested)
            {
                return;
            }

            throw new TaskCanceledException();
        }

        private IEnumerable<ChangesForService> GetChangesForServices(DataHubServiceCacheUpdateData update)
        {
            // Materialized once because ChangedServiceEndpoints refilters on every enumeration,
            // and both lists are scanned again for each service.
            var changedEndpointsList = update.ChangedServiceEndpoints.ToList();
            var unavailableContractsList = update.UnavailableEndpoints.ToList();

            // Any service with a changed endpoint, an unavailable endpoint or a recorded error
            // gets exactly one entry, deduplicated by ServiceDescriptor.EqualityComparer.
            var affectedServices =
                changedEndpointsList.Select(endpoint => endpoint.ServiceDescriptor).Concat(
                    unavailableContractsList.Select(endpoint => endpoint.ServiceDescriptor)).Concat(
                    update.ServicesWithErrors).Distinct(ServiceDescriptor.EqualityComparer);

            return affectedServices.Select(service => this.CreateChangesForService(
                service,
                changedEndpointsList,
                unavailableContractsList,
                update.ServiceUpdateErrors));
        }

        private ChangesForService CreateChangesForService(
            ServiceDescriptor service,
            IEnumerable<ServiceEndpoint> changedEndpoints,
            IEnumerable<EndpointDescriptor> unavailableContracts,
            IDictionary<ServiceDescriptor, List<Exception>> contractErrors)
        {
            // For a service with no recorded errors, the out value stays null and that null is
            // passed to ChangesForService.
            contractErrors.TryGetValue(service, out var exceptions);

            return new ChangesForService(this.Project,
                service,
                changedEndpoints.Where(serviceEndpoint => serviceEndpoint.ServiceDescriptor.IsEqualTo(service)),
                unavailableContracts.Where(contractDescriptor =>
                    contractDescriptor.ServiceDescriptor.IsEqualTo(service)),
                exceptions);
        }

        private void RaiseCacheRefreshRequested(CancellationToken cancellationToken)
        {
            StopRefreshIfTokenIsCancelled(cancellationToken);

            try
            {
                // Handler exceptions are logged and swallowed, so a failing subscriber cannot
                // abort the refresh.
                this.CacheRefreshRequested?.Invoke(this, this.Project);
            }
            catch (Exception e)
            {
                LoggerUtil.ErrorException(this.Logger, "Exception executing cache refresh requested event.", e);
            }

            StopRefreshIfTokenIsCancelled(cancellationToken);
        }

        private void RaiseServiceEndpointsChanged(ChangesForService changesForService)
        {
            // Skips the event when the project has been cleared, for example while the retriever
            // was being awaited.
            if (this.Project == null)
            {
                return;
            }

            try
            {
                this.ServiceChanged?.Invoke(changesForService);
            }
            catch (Exception e)
            {
                LoggerUtil.ErrorException(this.Logger, "Exception occured while processing endpoint changes.", e);
            }
        }

        private void RaiseCacheUpdated()
        {
            if (this.Project == null)
            {
                return;
            }

            try
            {
                this.CacheUpdated?.Invoke(this);
            }
            catch (Exception e)
            {
                LoggerUtil.ErrorException(this.Logger, "Error emitting cache updated event.", e);
            }
        }

        private void RaiseCacheDisabled()
        {
            try
            {
                this.CacheDisabled?.Invoke(Option.From(this.Project));
            }
            catch (Exception e)
            {
                LoggerUtil.ErrorException(this.Logger, "Error emitting cache disabled event.", e);
            }
        }
    }
}
