using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.DataHub.Catalog
{
	/// <summary>
	/// Events let the UI react to per-service changes, whole-cache updates, refresh requests and
	/// disabling; CacheDisabled receives no project when none is set.
	/// </summary>
	public delegate void ServiceChangedHandler(ChangesForService changesForService);
	public delegate void CacheUpdatedHandler(IDataHubServiceCache dataHubServiceCache);
	public delegate void CacheRefreshRequestedHandler(IDataHubServiceCache dataHubServiceCache, IProject project);
	public delegate void CacheDisabledHandler(Option<IProject> project);

	public interface IDataHubServiceCache
	{
		/// <summary>
		/// The type argument records which consumer wants updates for these endpoints, so different
		/// consumers can register separately.
		/// </summary>
		void UpdateFor<TTypeOfConsumer>(IEnumerable<EndpointDescriptor> serviceIdentifiers);

		Task Refresh();
		/// <summary>
		/// The cancellable overload lets periodic refreshes stop when the cache is disabled or the
		/// project cleared.
		/// </summary>
		Task Refresh(CancellationToken cancellationToken);

		/// <summary>
		/// Gets a ServiceEndpoint for the provided EndpointId
		/// </summary>
		/// <remarks>
		/// For the DataHubEntitySourceDropHandler, every remote entity will have a unique endpoint.
		/// So the DataHubEntitySourceDropHandler will need to interact with an endpoint.
		/// </remarks>
		ServiceEndpoint this[string endpointId] { get; }

		event ServiceChangedHandler ServiceChanged;
		event CacheUpdatedHandler CacheUpdated;
		event CacheRefreshRequestedHandler CacheRefreshRequested;
		event CacheDisabledHandler CacheDisabled;

		/// <summary>
		/// Refresh is scoped to the current project; ClearProject removes it.
		/// </summary>
		void SetProject(IProject project);
		void ClearProject();
		void DisableRefresh();
		void EnableRefresh();
		bool IsEnabled { get; }
	}
}
