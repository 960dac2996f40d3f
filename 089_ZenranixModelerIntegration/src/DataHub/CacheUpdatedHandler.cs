/*
 * Callback that hands listeners the service cache after an update.
 */
namespace Zenranix.Modeler.Integration.DataHub
{
	public delegate void CacheUpdatedHandler(IDataHubServiceCache dataHubServiceCache);
}
