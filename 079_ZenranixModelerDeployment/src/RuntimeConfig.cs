/*
 * Builds the runtime's JSON configuration in memory, one setter per section, then writes it to a
 * file as indented text. The top-level keys are admin, runtime and logging. The runtime object
 * holds http, database, params, adminUser and debugger, and is created on first use. Every setter
 * replaces its whole section except the logging ones, which find or add a subscriber entry by name
 * and update it in place. Passwords are stored as plain strings in the output.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text.Json;
using System.Text.Json.Nodes;
using Zenranix.Modeler.RuntimeConnector;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Deployment
{
	public class RuntimeConfig
	{
		private readonly JsonObject config = new();

		public string Write(IFileSystem fileSystem, string path)
		{
			var options = new JsonSerializerOptions { WriteIndented = true };
			fileSystem.WriteAllText(path, config.ToJsonString(options));
			return path;
		}

		public void SetAdminConfig(int port, SecureString password)
		{
			var adminConfig = new JsonObject
			{
				["port"] = port,
				["adminPassword"] = password.ToUnsecuredString()
			};
			config["admin"] = adminConfig;
		}

		public void SetContainerConfig(int port, bool onlyLocal)
		{
			var httpContainer = new JsonObject
			{
				["port"] = port
			};
			if (!onlyLocal)
			{
				// Listening on all addresses is written as an addresses array holding "*"; in
				// local-only mode the key is left out.
				httpContainer["addresses"] = new JsonArray("*");
			}
			GetRuntime()["http"] = httpContainer;
		}

		public void SetDatabaseConfig(bool autoStart, string ddlLoggingPath)
		{
			var databaseConfig = new JsonObject
			{
				["syncMode"] = autoStart ? "auto" : "manual",
				["ddlLoggingPath"] = ddlLoggingPath
			};
			GetRuntime()["database"] = databaseConfig;
		}

		public void SetParameters(Dictionary<string, object> parameters)
		{
			var paramsConfig = new JsonObject();
			foreach (var pair in parameters)
			{
				// Each value is serialized and parsed back, which turns an object of any type into
				// a JsonNode. For example, 5 becomes the number 5 and a string stays a string.
				paramsConfig[pair.Key] = JsonNode.Parse(JsonSerializer.Serialize(pair.Value));
			}
			GetRuntime()["params"] = paramsConfig;
		}

		public void SetAdminUser(SecureString password)
		{
			// An empty password returns early, leaving any adminUser section written before in
			// place.
			if (password.IsNullOrEmpty())
			{
				return;
			}
			var userConfig = new JsonObject
			{
				["password"] = password.ToUnsecuredString()
			};
			GetRuntime()["adminUser"] = userConfig;
		}

		public void SetDebugConfig(SecureString password)
		{
			if (password.IsNullOrEmpty())
			{
				return;
			}
			var userConfig = new JsonObject
			{
				["password"] = password.ToUnsecuredString()
			};
			GetRuntime()["debugger"] = userConfig;
		}

		public void AddLogSubscriber(ILogSubscriber subscriber, LogLevel autoSubscribeLevel)
		{
			// Only TCP JSON subscribers are recorded; other subscriber types are ignored. The
			// level is upper-cased, so Info becomes INFO.
			if (subscriber is TcpJsonLogSubscriber tcpSubscriber)
			{
				var subscriberJson = GetSubscriber(subscriber.Name);
				subscriberJson["host"] = tcpSubscriber.Address.ToString();
				subscriberJson["port"] = tcpSubscriber.Port;
				subscriberJson["autoSubscribe"] = autoSubscribeLevel.ToString().ToUpperInvariant();
			}
		}

		public void SetLogLevels(string subscriberName, IDictionary<string, string> levels, bool force = false)
		{
			var subscriber = GetSubscriber(subscriberName);
			// force is overwritten on every call, while the given levels are merged into existing
			// ones key by key, and a repeated key takes the new value.
			subscriber["force"] = force;
			var levelsJson = subscriber["levels"];
			if (levelsJson == null)
			{
				levelsJson = new JsonObject();
				subscriber["levels"] = levelsJson;
			}
			foreach (var pair in levels)
			{
				levelsJson[pair.Key] = pair.Value;
			}
		}

		private JsonObject GetRuntime()
		{
			var runtime = (JsonObject)config["runtime"];
			if (runtime == null)
			{
				runtime = new JsonObject();
				config["runtime"] = runtime;
			}
			return runtime;
		}

		private JsonObject GetSubscriber(string subscriberName)
		{
			var logging = (JsonArray)config["logging"];
			if (logging == null)
			{
				logging = new JsonArray();
				config["logging"] = logging;
			}
			// Subscribers are matched by name. A new entry gets type tcpjsonlines and an empty
			// levels object.
			var subscriber = logging.OfType<JsonObject>().FirstOrDefault(l => l["name"]?.GetValue<string>() == subscriberName);
			if (subscriber == null)
			{
				subscriber = new JsonObject
				{
					["type"] = "tcpjsonlines",
					["name"] = subscriberName,
					["levels"] = new JsonObject()
				};
				logging.Add(subscriber);
			}
			return subscriber;
		}
	}
}
