// Stand-in for the app runtime, a Java host program that is not rebuilt. Run Locally starts it through the JDK setting's
// java (jdk/bin/java.exe beside this program runs it under Mono) in the app's deployment folder, with the admin port and
// password in RALMETIX_ADMIN_PORT and RALMETIX_ADMIN_PASS. It answers the admin actions 107's RALMETIXClient sends (a JSON
// POST {"action", "params"} with the password, base64, in X-Admin-Password) from what it holds: the container port and
// configuration it was given, a database that is a folder data/database/hsqldb/<DatabaseName> of its base folder, where the
// IDE keeps the built-in database and restores its data snapshots (start answers
// NoExistingDb until execute_ddl_commands makes it; it knows no schema, so get_ddl_commands gives none), and the log
// subscribers it was asked to create, to which it connects and sends a JSON log line for each thing it does, at the
// subscriber's levels. shutdown ends the program. It runs no app.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RuntimeServer
{
    public sealed class RuntimeServer : IDisposable
    {
        private static readonly string[] levels = { "Trace", "Debug", "Info", "Warning", "Error", "Critical", "NoLogging" };

        private readonly HttpListener listener = new HttpListener();
        private readonly string password;
        private readonly string baseDir;
        private readonly Dictionary<string, Subscriber> subscribers = new Dictionary<string, Subscriber>();
        private readonly List<JObject> requests = new List<JObject>();
        private JObject configuration = new JObject();
        private int appPort;
        private bool started;

        /// <summary>Listens for admin actions on this machine's port; the base folder is the deployment folder it runs.</summary>
        public RuntimeServer(int port, string password, string baseDir)
        {
            this.password = password;
            this.baseDir = baseDir;
            listener.Prefixes.Add($"http://localhost:{port}/");
            listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "RuntimeServer" }.Start();
        }

        /// <summary>Set once a shutdown was asked for.</summary>
        public ManualResetEvent ShutDown { get; } = new ManualResetEvent(false);

        /// <summary>Each admin request served, in order.</summary>
        public IReadOnlyList<JObject> Requests
        {
            get { lock (requests) return requests.ToArray(); }
        }

        /// <summary>The exit codes are those the IDE's launcher reads: 2 when the admin port is in use.</summary>
        public static int Main(string[] args)
        {
            var port = int.Parse(Environment.GetEnvironmentVariable("RALMETIX_ADMIN_PORT") ?? "8090");
            RuntimeServer server;
            try
            {
                server = new RuntimeServer(port, Environment.GetEnvironmentVariable("RALMETIX_ADMIN_PASS") ?? "", Environment.CurrentDirectory);
            }
            catch (HttpListenerException e)
            {
                Console.Error.WriteLine($"The admin port {port} can't be used: {e.Message}");
                return 2;
            }
            Console.WriteLine($"Admin interface listening on port {port} for {Environment.CurrentDirectory}");
            server.ShutDown.WaitOne();
            Thread.Sleep(200);
            server.Dispose();
            return 0;
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException)
                {
                    return;
                }
                JObject request;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    request = JObject.Parse(reader.ReadToEnd());
                JObject response;
                var sent = context.Request.Headers["X-Admin-Password"];
                if (sent == null || Encoding.UTF8.GetString(Convert.FromBase64String(sent)) != password)
                {
                    context.Response.StatusCode = 401;
                    response = Error(1, "Wrong admin password");
                }
                else
                {
                    lock (requests)
                        requests.Add(request);
                    try
                    {
                        lock (subscribers)
                            response = Act((string)request["action"], request["params"] as JObject ?? new JObject());
                    }
                    catch (Exception e)
                    {
                        response = Error(1, e.Message, e.GetType().Name);
                    }
                }
                var bytes = Encoding.UTF8.GetBytes(response.ToString(Formatting.None));
                using (context.Response)
                {
                    // One request a connection: the IDE's client must not send on a connection of a runtime that has gone.
                    context.Response.KeepAlive = false;
                    context.Response.ContentType = "application/json";
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
            }
        }

        private JObject Act(string action, JObject parameters)
        {
            switch (action)
            {
                case "ping":
                case "start_logging":
                    return Ok();
                case "create_tcp_json_log_subscriber":
                    var name = (string)parameters["name"];
                    if (subscribers.ContainsKey(name))
                        return Error(3, "Subscriber exists", $"A log subscriber named '{name}' exists already.");
                    var client = new TcpClient();
                    client.Connect(IPAddress.Parse((string)parameters["host"]), (int)parameters["port"]);
                    subscribers[name] = new Subscriber(client, (string)parameters["auto_subscribe_level"]);
                    return Ok();
                case "set_log_level":
                case "set_log_levels":
                case "get_log_levels":
                    if (!subscribers.TryGetValue((string)parameters["subscriber_name"], out var subscriber))
                        return Error(1, "No such subscriber", (string)parameters["subscriber_name"]);
                    if (action == "set_log_level")
                        subscriber.Levels[(string)parameters["node"]] = (string)parameters["level"];
                    foreach (var level in (parameters["levels"] as JObject ?? new JObject()).Properties())
                        subscriber.Levels[level.Name] = (string)level.Value;
                    return Ok(JObject.FromObject(subscriber.Levels));
                case "update_app_container_configuration":
                    appPort = (int)parameters["port"];
                    return Ok();
                case "update_configuration":
                    configuration = parameters;
                    return Ok();
                case "create_admin_user":
                    Log("Info", "Core", "Administrator password set.");
                    return Ok();
                case "start":
                case "reload_model":
                    if (!Directory.Exists(baseDir))
                        return Error(8, "The base folder does not exist", baseDir);
                    if (!Directory.Exists(DatabaseDir))
                    {
                        Log("Warning", "ConnectionBus", $"Database '{DatabaseName}' does not exist.");
                        return new JObject { ["result"] = 2, ["feedback"] = new JObject { ["database_name"] = DatabaseName } };
                    }
                    started = true;
                    Log("Info", "Core", $"Runtime successfully {(action == "start" ? "started" : "reloaded")}, the application is available on port {appPort}.");
                    return Ok();
                case "get_ddl_commands":
                    return Ok(new JObject { ["ddl_commands"] = new JArray() });
                case "execute_ddl_commands":
                    var commands = (parameters["ddl_commands"] as JArray ?? new JArray()).Select(c => (string)c).ToArray();
                    Directory.CreateDirectory(DatabaseDir);
                    File.AppendAllLines(Path.Combine(DatabaseDir, "schema.sql"), commands);
                    Log("Info", "ConnectionBus", $"Database '{DatabaseName}' created ({commands.Length} commands).");
                    return Ok();
                case "shutdown":
                    Log("Info", "Core", started ? "Runtime shutting down." : "Shutting down.");
                    foreach (var each in subscribers.Values)
                        each.Client.Close();
                    subscribers.Clear();
                    ShutDown.Set();
                    return Ok();
                default:
                    return Error(1, "Unknown action", action);
            }
        }

        private string DatabaseName => string.IsNullOrEmpty((string)configuration["DatabaseName"]) ? "default" : (string)configuration["DatabaseName"];

        private string DatabaseDir => Path.Combine(baseDir, "data", "database", "hsqldb", DatabaseName);

        /// <summary>Sends the line to each subscriber whose level for the node lets it through.</summary>
        private void Log(string level, string node, string message)
        {
            var line = new JObject { ["level"] = level, ["timestamp"] = DateTime.Now, ["node"] = node, ["message"] = message, ["cause"] = "" }
                .ToString(Formatting.None) + "\n";
            foreach (var subscriber in subscribers.Values)
            {
                var wanted = subscriber.Levels.TryGetValue(node, out var nodeLevel) ? nodeLevel : subscriber.AutoLevel;
                if (Array.IndexOf(levels, level) < Array.IndexOf(levels, wanted))
                    continue;
                var bytes = Encoding.UTF8.GetBytes(line);
                subscriber.Client.GetStream().Write(bytes, 0, bytes.Length);
            }
        }

        private static JObject Ok(JObject feedback = null) => new JObject { ["result"] = 0, ["feedback"] = feedback ?? new JObject() };

        private static JObject Error(int result, string message, string cause = "") =>
            new JObject { ["result"] = result, ["message"] = message, ["cause"] = cause, ["stacktrace"] = "" };

        public void Dispose()
        {
            listener.Close();
            lock (subscribers)
                foreach (var subscriber in subscribers.Values)
                    subscriber.Client.Close();
        }

        private sealed class Subscriber
        {
            public Subscriber(TcpClient client, string autoLevel)
            {
                Client = client;
                AutoLevel = autoLevel;
            }

            public TcpClient Client { get; }

            public string AutoLevel { get; }

            public Dictionary<string, string> Levels { get; } = new Dictionary<string, string>();
        }
    }
}
