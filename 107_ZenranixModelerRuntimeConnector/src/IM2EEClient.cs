/*
 * Declares the operations issued against the server's admin interface: configuring and starting
 * the server, creating the admin user, fetching and running DDL commands, reading and setting log
 * levels, adding a TCP JSON log subscriber, reloading the model, updating styling, running preview
 * actions and pinging. Start and ReloadModel both report a StartResult, and Ping takes a timeout
 * and returns a boolean.
 */
using System.Collections.Generic;
using System.Security;
using System.Text.Json;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.RuntimeConnector;

/// <summary>
/// A client for communicating with the admin interface of the server "ralmetix console".
/// </summary>
public interface IM2EEClient
{
	SecureString Password { get; }

	void StartLogging();
	void UpdateAppContainerConfiguration(int port, string listenAddresses);
	void UpdateConfiguration(Dictionary<string, object> config);
	void CreateAdminUser(SecureString adminUserPassword);
	StartResult Start();
	DdlCommands GetDdlCommands();

	void ExecuteDdlCommands(IFileSystem fileSystem, DdlCommands ddlCommands, string ddlCommandsLogDir);
	void Shutdown();
	Dictionary<string, string> GetLogLevels(string subscriberName);

	void SetLogLevel(string subscriberName, string node, string level);

	/// <summary>
	/// Callers that omit force get false, the non-forced behaviour.
	/// </summary>
	void SetLogLevels(string subscriberName, IDictionary<string, string> levels, bool force = false);

	void StartHsqldbGui();

	StartResult ReloadModel();

	IList<RuntimeThreadInfo> GetAllRuntimeThreads();

	void CreateTcpJsonLogSubscriber(string name, LogLevel autoSubscribeLevel, string host, int port);

	void UpdateStyling();

	JsonElement? ExecutePreviewAction(string actionName, IDictionary<string, string> parameters);

	bool Ping(int timeout);
}
