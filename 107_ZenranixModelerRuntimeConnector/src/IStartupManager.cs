using Zenranix.Common;

namespace Zenranix.Modeler.RuntimeConnector;

/// <summary>
/// Runs the start or reload sequence through a given admin client.
/// </summary>
public interface IStartupManager
{
	/// <summary>
	/// Start up the communication with the Zenranix server
	/// </summary>
	/// <returns>From ralmetix client `start` command returns a boolean with result wether it was a success of failure</returns>
	bool PerformStartup(StartupInfo info, [CanBeNull] string deploymentId, IM2EEClient client);

	/// <summary>
	/// Reloads the model in a running Zenranix server instance
	/// </summary>
	void PerformReload(string deploymentId, IM2EEClient client);
}
