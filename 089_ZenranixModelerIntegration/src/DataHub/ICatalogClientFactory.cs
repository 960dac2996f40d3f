/*
 * Creates catalog clients asynchronously, so callers must await before using one.
 */
using System.Threading.Tasks;
using Zenranix.Modeler.DataHubConnector;

namespace Zenranix.Modeler.Integration.DataHub
{
	public interface ICatalogClientFactory
	{
		Task<ICatalogClient> CreateAsync();
	}
}
