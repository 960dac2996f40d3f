/*
 * Contract for a cache of service endpoints that are looked up by endpoint id, updated per
 * consumer type, and refreshed asynchronously with optional cancellation. It holds one project at
 * a time and raises events for changes, updates, refresh requests and disabling.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels.Events;
using Zenranix.Modeler.Integration.DataContract;

namespace Zenranix.Modeler.Integration.DataHub
{
	public interface IDataHubServiceCache
	{
		void UpdateFor<TTypeOfConsumer>(IEnumerable<EndpointDescriptor> serviceIdentifiers);
		Task Refresh();
		Task Refresh(CancellationToken cancellationToken);

		event ServiceChangedHandler ServiceChanged;
		event CacheUpdatedHandler CacheUpdated;
		event CacheRefreshRequestedHandler CacheRefreshRequested;
		event CacheDisabledHandler CacheDisabled;
		ServiceEndpoint this[string endpointId] { get; }

		void SetProject(IProject project);
		void ClearProject();

		/// <summary>
		/// Refresh can be switched off and on again, and IsEnabled reports the current state.
		/// </summary>
		void DisableRefresh();
		void EnableRefresh();
		bool IsEnabled { get; }
	}
}
