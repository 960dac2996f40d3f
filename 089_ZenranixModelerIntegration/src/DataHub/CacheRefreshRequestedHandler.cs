/*
 * Callback that receives the service cache and project when a refresh is requested.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Integration.DataHub
{
	public delegate void CacheRefreshRequestedHandler(IDataHubServiceCache dataHubServiceCache, IProject project);
}
