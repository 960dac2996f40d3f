/*
 * Exposes current Data Hub access, an async access check, and an AccessChanged event.
 */
using System;
using System.Threading.Tasks;
using Zenranix.Modeler.DataHubConnector;

namespace Zenranix.Modeler.Integration.DataHub
{


	public interface IDataHubAuthorizationManager
	{
		event Action AccessChanged;
		bool HasAccess { get; }
		Task CheckDataHubAccessAsync();
	}
}
