using System;
using Zenranix.Common;

namespace Zenranix.Modeler.RuntimeConnector;

public interface IRuntimeLauncher
{
	/// <summary>
	/// An event that forwards the underlying events from the process that the runtime runs in.
	/// This way classes operating this runtime connector can listen for
	/// the process exit event and so on.
	/// </summary>
	event Action ProcessExited;

	/// <summary>
	/// Starts the server process and returns a client for its admin interface; configFile may be
	/// null.
	/// </summary>
	IM2EEClient LaunchRuntime(LaunchConfig launchConfig, [CanBeNull] string configFile);
	/// <summary>
	/// Waits up to maxTimeout milliseconds, 5000 by default, and returns whether the process has
	/// stopped.
	/// </summary>
	bool EnsureStopped(int maxTimeout = 5000);
	void ForceQuit();
	void StartRALMETIXServer(LaunchConfig launchConfig, string logFileLocation, [CanBeNull] string configFile = null);
}
