/*
 * Server start and stop, launch and deployment-failure events, and availability checks.
 */
using System;

namespace Zenranix.Modeler.RuntimeConnector;

public interface IRuntimeControlContext
{
	event Action DeploymentFailed;
	event Action RuntimeLaunching;
	bool ShowBrowseBuiltInDatabaseButton();
	bool CanStartServer();
	void StartServer();
	void StopServer();
}
