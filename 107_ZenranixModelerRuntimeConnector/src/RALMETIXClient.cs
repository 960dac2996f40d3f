using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.RuntimeConnector;

/// <summary>
/// Client of the server's admin interface over HTTP. Every call is one POST of a JSON object
/// {"action": name, "params": {...}} to the admin URL, with the admin password in a request
/// header; the server answers {"result": code, "feedback": {...}} where code 0 means success and
/// other codes come with "message", "cause" and "stacktrace". Action and parameter names are the
/// method and parameter names written in snake case.
/// </summary>
public class RALMETIXClient : IM2EEClient
{
	public const string PasswordHeader = "X-Admin-Password";

	/// <summary>
	/// In milliseconds; long enough for a start with a database synchronization.
	/// </summary>
	private const int RequestTimeout = 10 * 60 * 1000;

	private readonly string url;
	private readonly SecureString password;

	public RALMETIXClient(string url, SecureString password)
	{
		this.url = url.EndsWith("/") ? url : url + "/";
		this.password = password;
	}

	public SecureString Password => password;

	public void StartLogging() => Request("start_logging");

	public void UpdateAppContainerConfiguration(int port, string listenAddresses)
	{
		var parameters = new JObject { ["port"] = port };
		if (!string.IsNullOrEmpty(listenAddresses))
		{
			parameters["listen_addresses"] = listenAddresses;
		}

		Request("update_app_container_configuration", parameters);
	}

	public void UpdateConfiguration(Dictionary<string, object> config)
	{
		Request("update_configuration", config == null ? new JObject() : JObject.FromObject(config));
	}

	public void CreateAdminUser(SecureString adminUserPassword)
	{
		Request("create_admin_user", new JObject { ["password"] = adminUserPassword.ToUnsecuredString() });
	}

	public StartResult Start() => ToStartResult(Request("start", null, true));

	public StartResult ReloadModel() => ToStartResult(Request("reload_model", null, true));

	public DdlCommands GetDdlCommands()
	{
		var feedback = Request("get_ddl_commands");
		var commands = feedback["ddl_commands"] as JArray;
		return new DdlCommands(commands == null ? Enumerable.Empty<string>() : commands.Select(c => (string)c));
	}

	public void ExecuteDdlCommands(IFileSystem fileSystem, DdlCommands ddlCommands, string ddlCommandsLogDir)
	{
		// The statements are kept next to the app's other logs before the server runs them.
		if (!string.IsNullOrEmpty(ddlCommandsLogDir))
		{
			fileSystem.CreateDirectory(ddlCommandsLogDir);
			var logFile = Path.Combine(ddlCommandsLogDir, $"ddl-commands_{DateTime.Now:yyyyMMdd_HHmmss}.sql");
			fileSystem.WriteAllLines(logFile, ddlCommands.Commands.Select(c => c + ";").ToArray());
		}

		Request("execute_ddl_commands", new JObject { ["ddl_commands"] = new JArray(ddlCommands.Commands) });
	}

	public void Shutdown() => Request("shutdown");

	public Dictionary<string, string> GetLogLevels(string subscriberName)
	{
		var feedback = Request("get_log_levels", new JObject { ["subscriber_name"] = subscriberName });
		return feedback.Properties().ToDictionary(p => p.Name, p => (string)p.Value);
	}

	public void SetLogLevel(string subscriberName, string node, string level)
	{
		Request("set_log_level", new JObject
		{
			["subscriber_name"] = subscriberName,
			["node"] = node,
			["level"] = level
		});
	}

	public void SetLogLevels(string subscriberName, IDictionary<string, string> levels, bool force = false)
	{
		Request("set_log_levels", new JObject
		{
			["subscriber_name"] = subscriberName,
			["levels"] = JObject.FromObject(levels),
			["force"] = force
		});
	}

	public void StartHsqldbGui() => Request("start_hsqldb_gui");

	public IList<RuntimeThreadInfo> GetAllRuntimeThreads()
	{
		var feedback = Request("get_all_runtime_threads");
		return feedback.Properties()
			.Select(p => new RuntimeThreadInfo(p.Name, p.Value is JArray frames ? frames.Select(f => (string)f) : Enumerable.Empty<string>()))
			.ToList();
	}

	public void CreateTcpJsonLogSubscriber(string name, LogLevel autoSubscribeLevel, string host, int port)
	{
		Request("create_tcp_json_log_subscriber", new JObject
		{
			["name"] = name,
			["auto_subscribe_level"] = autoSubscribeLevel.ToString(),
			["host"] = host,
			["port"] = port
		});
	}

	public void UpdateStyling() => Request("update_styling");

	public System.Text.Json.JsonElement? ExecutePreviewAction(string actionName, IDictionary<string, string> parameters)
	{
		var feedback = Request(actionName, parameters == null ? new JObject() : JObject.FromObject(parameters));
		if (!feedback.HasValues)
		{
			return null;
		}

		using var document = System.Text.Json.JsonDocument.Parse(feedback.ToString(Formatting.None));
		return document.RootElement.Clone();
	}

	public bool Ping(int timeout)
	{
		try
		{
			Request("ping", null, false, timeout);
			return true;
		}
		catch (RALMETIXException)
		{
			return false;
		}
	}

	/// <summary>
	/// Turns the debugger of the running app on; it then accepts connections with the given password.
	/// </summary>
	public void EnableDebugger(SecureString debuggerPassword)
	{
		Request("enable_debugger", new JObject { ["password"] = debuggerPassword.ToUnsecuredString() });
	}

	private static StartResult ToStartResult(JObject response)
	{
		var feedback = response["feedback"] as JObject ?? new JObject();
		var result = new StartResult
		{
			Type = (StartResultType)((int?)response["result"] ?? (int)StartResultType.Unknown),
			DatabaseName = (string)feedback["database_name"],
			NumberOfCommands = (int?)feedback["number_of_commands"] ?? 0,
			Users = (feedback["users"] as JArray)?.Select(u => (string)u).ToArray(),
			SynchronizationReason = (SynchronizationReason)((int?)feedback["synchronization_reason"] ?? (int)SynchronizationReason.ModelChanges),
			RuntimeStartupMetrics = RuntimeStartupMetrics.ToRuntimeStartupMetricsFrom(feedback)
		};

		return result;
	}

	/// <summary>
	/// Sends one action and returns its feedback; a non-zero result throws a server error.
	/// </summary>
	private JObject Request(string action, JObject parameters = null)
	{
		var response = Request(action, parameters, false);
		return response["feedback"] as JObject ?? new JObject();
	}

	/// <summary>
	/// Sends one action and returns the whole response. With acceptAnyResult a non-zero result
	/// is returned instead of thrown (start and reload report their outcome that way).
	/// </summary>
	private JObject Request(string action, JObject parameters, bool acceptAnyResult, int timeout = RequestTimeout)
	{
		var body = new JObject
		{
			["action"] = action,
			["params"] = parameters ?? new JObject()
		};

		JObject response;
		try
		{
			var request = (HttpWebRequest)WebRequest.Create(url);
			request.Method = "POST";
			request.ContentType = "application/json";
			request.Timeout = timeout;
			request.ReadWriteTimeout = timeout;
			request.Proxy = null;
			request.Headers[PasswordHeader] = Convert.ToBase64String(Encoding.UTF8.GetBytes(password.ToUnsecuredString()));

			var bytes = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
			request.ContentLength = bytes.Length;
			using (var requestStream = request.GetRequestStream())
			{
				requestStream.Write(bytes, 0, bytes.Length);
			}

			using var webResponse = (HttpWebResponse)request.GetResponse();
			using var reader = new StreamReader(webResponse.GetResponseStream() ?? Stream.Null, Encoding.UTF8);
			response = JObject.Parse(reader.ReadToEnd());
		}
		catch (WebException e) when (e.Response is HttpWebResponse errorResponse && TryReadError(errorResponse, out var errorBody))
		{
			response = errorBody;
		}
		catch (Exception e) when (e is WebException || e is IOException || e is JsonException)
		{
			throw new RALMETIXException(action, e);
		}

		var result = (int?)response["result"] ?? 0;
		if (result != 0 && !acceptAnyResult)
		{
			throw new RALMETIXException(action, result, (string)response["message"], (string)response["cause"], (string)response["stacktrace"]);
		}

		return response;
	}

	/// <summary>
	/// The server may answer an error status with the same JSON object; that is read as a
	/// server error rather than a transport failure.
	/// </summary>
	private static bool TryReadError(HttpWebResponse errorResponse, out JObject errorBody)
	{
		errorBody = null;
		try
		{
			using var reader = new StreamReader(errorResponse.GetResponseStream() ?? Stream.Null, Encoding.UTF8);
			var parsed = JToken.Parse(reader.ReadToEnd()) as JObject;
			if (parsed?["result"] == null)
			{
				return false;
			}

			errorBody = parsed;
			return true;
		}
		catch (Exception)
		{
			return false;
		}
	}
}

/// <summary>
/// Client for a server started with a configuration file: the file already holds the app
/// container and runtime configuration, so those two calls are left out; all others go to the
/// admin interface as usual.
/// </summary>
public class ConfigFileRALMETIXClient : IM2EEClient
{
	private readonly RALMETIXClient client;

	public ConfigFileRALMETIXClient(RALMETIXClient client)
	{
		this.client = client;
	}

	public SecureString Password => client.Password;

	public void StartLogging() => client.StartLogging();

	public void UpdateAppContainerConfiguration(int port, string listenAddresses)
	{
	}

	public void UpdateConfiguration(Dictionary<string, object> config)
	{
	}

	public void CreateAdminUser(SecureString adminUserPassword) => client.CreateAdminUser(adminUserPassword);

	public StartResult Start() => client.Start();

	public DdlCommands GetDdlCommands() => client.GetDdlCommands();

	public void ExecuteDdlCommands(IFileSystem fileSystem, DdlCommands ddlCommands, string ddlCommandsLogDir) =>
		client.ExecuteDdlCommands(fileSystem, ddlCommands, ddlCommandsLogDir);

	public void Shutdown() => client.Shutdown();

	public Dictionary<string, string> GetLogLevels(string subscriberName) => client.GetLogLevels(subscriberName);

	public void SetLogLevel(string subscriberName, string node, string level) => client.SetLogLevel(subscriberName, node, level);

	public void SetLogLevels(string subscriberName, IDictionary<string, string> levels, bool force = false) =>
		client.SetLogLevels(subscriberName, levels, force);

	public void StartHsqldbGui() => client.StartHsqldbGui();

	public StartResult ReloadModel() => client.ReloadModel();

	public IList<RuntimeThreadInfo> GetAllRuntimeThreads() => client.GetAllRuntimeThreads();

	public void CreateTcpJsonLogSubscriber(string name, LogLevel autoSubscribeLevel, string host, int port) =>
		client.CreateTcpJsonLogSubscriber(name, autoSubscribeLevel, host, port);

	public void UpdateStyling() => client.UpdateStyling();

	public System.Text.Json.JsonElement? ExecutePreviewAction(string actionName, IDictionary<string, string> parameters) =>
		client.ExecutePreviewAction(actionName, parameters);

	public bool Ping(int timeout) => client.Ping(timeout);
}
