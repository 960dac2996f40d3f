/*
 * Exposes the current Data Hub access state, an async access check and an AccessChanged event.
 */
using System;
using System.Threading.Tasks;

namespace Zenranix.Modeler.DataHub.Catalog
{
	public interface IDataHubAuthorizationManager
	{
		event Action AccessChanged;

		bool HasAccess { get; }

		Task CheckDataHubAccessAsync();
	}
}
