using System;
using System.Collections.Generic;
using System.Text.Json;
using Zenranix.Common;

namespace Zenranix.Modeler.RuntimeConnector;

public interface IRuntimeController
{
	/// <summary>
	/// Fired when connection status to the runtime has changed, either after start or disconnect.
	/// </summary>
	public event Action<IsConnectedChangedEventArgs> IsConnectedChanged;

	/// <summary>
	/// Fired when TCP logging from Runtime receives a log line
	///
	/// Not guaranteed to be invoked on the UI thread
	/// </summary>
	public event Action<LogLine> LogLineReceived;

	/// <summary>
	/// Raised when the log stream from the runtime ends.
	/// </summary>
	public event Action LoggingDisconnected;

	public bool IsConnected { get; }

	/// <summary>
	/// Connects through the given admin client; Disconnect releases it.
	/// </summary>
	void Connect(IM2EEClient _client);
	void Disconnect();

	/// <summary>
	/// The subscriber still needs StartListening before the server can connect to it.
	/// </summary>
	ILogSubscriber CreateLogSubscriber();

	/// <summary>
	/// Starts the runtime. Fires the IsConnectedChanged event when succesful with `isFullyStarted` set to true.
	/// </summary>
	/// <returns>If the runtime has started</returns>
	bool Start(StartupInfo startupInfo, [CanBeNull] string deploymentId, LogLevel autoSubscribeLogLevel = LogLevel.Info);

	/// <summary>
	/// Loads the new model and reinitializes the connector, such that the new model become
	/// available to the running session.
	/// Fires the IsConnectedChanged event
	/// </summary>
	void ReloadModel(string deploymentId, LogLevel autoSubscribeLogLevel = LogLevel.Info);

	void UpdateStyling();

	void Stop();

	/// <summary>
	/// Levels per log node, keyed by node name.
	/// </summary>
	Dictionary<string, string> GetLogLevels();

	void SetLogLevel(string node, string logLevel);

	void StartBuiltInDatabaseBrowser();

	IList<RuntimeThreadInfo> GetRuntimeThreads();

	JsonElement? ExecutePreviewAction(string actionName, IDictionary<string, string> parameters);
}
