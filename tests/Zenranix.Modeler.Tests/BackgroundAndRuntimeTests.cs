using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;
using Zenranix.Modeler.RuntimeConnector;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Tests
{
    public class BackgroundAndRuntimeTests
    {
        /// <summary>
        /// Stands in for the runtime's admin interface on this machine: answers each admin action with
        /// the reply the test sets, and when asked to create a TCP JSON log subscriber, connects to the
        /// host and port it was given and sends the lines the test set, one JSON object per line.
        /// </summary>
        private sealed class FakeRuntimeAdmin : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();
            private readonly Func<string, JObject> reply;
            private readonly string[] logLines;

            public readonly ConcurrentQueue<JObject> Requests = new ConcurrentQueue<JObject>();

            public FakeRuntimeAdmin(Func<string, JObject> reply, params string[] logLines)
            {
                this.reply = reply;
                this.logLines = logLines;
                var port = TestApps.FreeLocalPort();
                Url = $"http://localhost:{port}/";
                listener.Prefixes.Add(Url);
                listener.Start();
                Task.Run(Serve);
            }

            public string Url { get; }

            private void Serve()
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (Exception)
                    {
                        return;
                    }

                    JObject request;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        request = JObject.Parse(reader.ReadToEnd());
                    }
                    Requests.Enqueue(request);
                    var action = (string)request["action"];
                    var bytes = Encoding.UTF8.GetBytes(reply(action).ToString());
                    context.Response.ContentType = "application/json";
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();

                    if (action == "create_tcp_json_log_subscriber")
                    {
                        var host = (string)request["params"]["host"];
                        var port = (int)request["params"]["port"];
                        Task.Run(() => SendLog(host, port));
                    }
                }
            }

            private void SendLog(string host, int port)
            {
                using var client = new TcpClient();
                client.Connect(IPAddress.Parse(host), port);
                using var writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false));
                foreach (var line in logLines)
                {
                    writer.Write(line + "\n");
                }
                writer.Flush();
            }

            public void Dispose() => listener.Close();
        }

        /// <summary>
        /// The part of the start this test does not cover (configuring and starting the runtime) answers
        /// that the runtime started.
        /// </summary>
        private sealed class StartedStartupManager : IStartupManager
        {
            public bool PerformStartup(StartupInfo info, string deploymentId, IM2EEClient client) => true;

            public void PerformReload(string deploymentId, IM2EEClient client) { }
        }

        /// <summary>
        /// Stands in for the question the IDE asks before creating a missing database: answers yes and
        /// remembers the name asked about.
        /// </summary>
        private sealed class CreatingStartupHandler : IStartupHandler
        {
            public readonly List<string> AskedToCreate = new List<string>();

            public bool ShouldCreateDatabase(string databaseName)
            {
                AskedToCreate.Add(databaseName);
                return true;
            }

            public bool ShouldSynchronizeDatabase(DdlCommands ddlCommands, SynchronizationReason synchronizationReason, int numberOfCommands) => true;
        }

        private static StartupManager StartupManagerOfTheProgram(IStartupHandler handler)
        {
            var container = Program.CreateContainer(new LoadableTypesProvider(typeof(Program).Assembly));
            // No analytics manager: a start without a deployment id sends no analytics event (and the
            // analytics service is not in the build yet).
            return new StartupManager(handler, container.Resolve<Zenranix.Modeler.Utility.IFileSystem>(), null,
                container.Resolve<Zenranix.Modeler.Utility.Logging.ILogManager>());
        }

        private static SecureString Password(string text)
        {
            var password = new SecureString();
            foreach (var c in text)
            {
                password.AppendChar(c);
            }
            return password;
        }

        private static ILogSubscriberFactory SubscriberFactoryOfTheProgram() =>
            Program.CreateContainer(new LoadableTypesProvider(typeof(Program).Assembly)).Resolve<ILogSubscriberFactory>();

        private static JObject Ok() => new JObject { ["result"] = 0, ["feedback"] = new JObject() };

        [Fact]
        public void AStartedRuntimeIsToldWhereToSendItsLogAndTheLinesItSendsArriveAtTheController()
        {
            using var admin = new FakeRuntimeAdmin(_ => Ok(),
                "{\"level\":\"Warning\",\"timestamp\":\"2026-12-13T10:00:00\",\"node\":\"Core\",\"message\":\"Low disk space\",\"cause\":\"\"}",
                "{\"level\":\"Info\",\"timestamp\":\"2026-12-13T10:00:01\",\"node\":\"Connector\",\"message\":\"Runtime started\",\"cause\":\"\"}");
            var controller = new RuntimeController(new StartedStartupManager(), SubscriberFactoryOfTheProgram());
            var received = new BlockingCollection<LogLine>();
            var disconnected = new ManualResetEventSlim();
            controller.LogLineReceived += received.Add;
            controller.LoggingDisconnected += disconnected.Set;
            controller.Connect(new RALMETIXClient(admin.Url, Password("secret")));

            var started = controller.Start(null, autoSubscribeLogLevel: LogLevel.Warning);

            Assert.True(started);
            Assert.True(controller.IsConnected);
            Assert.True(received.TryTake(out var first, TimeSpan.FromSeconds(10)));
            Assert.True(received.TryTake(out var second, TimeSpan.FromSeconds(10)));
            Assert.Equal(LogLevel.Warning, first.Level);
            Assert.Equal("Core", first.Node);
            Assert.Equal("Low disk space", first.Message);
            Assert.Equal(new DateTime(2026, 12, 13, 10, 0, 0), first.TimeStamp);
            Assert.Equal("Runtime started", second.Message);
            Assert.True(disconnected.Wait(TimeSpan.FromSeconds(10)));

            Assert.True(admin.Requests.TryDequeue(out var request));
            Assert.Equal("create_tcp_json_log_subscriber", (string)request["action"]);
            Assert.Equal("Warning", (string)request["params"]["auto_subscribe_level"]);
            Assert.StartsWith(nameof(TcpJsonLogSubscriber), (string)request["params"]["name"]);
        }

        [Fact]
        public void LogLevelsReadAtStopAreForcedOntoTheSameSubscriberAtTheNextStart()
        {
            using var admin = new FakeRuntimeAdmin(action => action == "get_log_levels"
                ? new JObject { ["result"] = 0, ["feedback"] = new JObject { ["Core"] = "Debug", ["Connector"] = "Trace" } }
                : Ok());
            var controller = new RuntimeController(new StartedStartupManager(), SubscriberFactoryOfTheProgram());
            controller.Connect(new RALMETIXClient(admin.Url, Password("secret")));
            Assert.True(controller.Start(null));

            controller.Stop();

            Assert.False(controller.IsConnected);
            Assert.Equal("Debug", controller.GetLogLevels()["Core"]);
            controller.Connect(new RALMETIXClient(admin.Url, Password("secret")));
            Assert.True(controller.Start(null));
            var requests = admin.Requests.ToArray();
            var actions = Array.ConvertAll(requests, r => (string)r["action"]);
            Assert.Equal(new[]
            {
                "create_tcp_json_log_subscriber", "set_log_levels", "get_log_levels", "shutdown",
                "create_tcp_json_log_subscriber", "set_log_levels"
            }, actions);
            var reapplied = requests[5]["params"];
            Assert.Equal((string)requests[0]["params"]["name"], (string)reapplied["subscriber_name"]);
            Assert.Equal((string)requests[0]["params"]["name"], (string)requests[4]["params"]["name"]);
            Assert.Equal("Debug", (string)reapplied["levels"]["Core"]);
            Assert.Equal("Trace", (string)reapplied["levels"]["Connector"]);
            Assert.True((bool)reapplied["force"]);
        }

        [Fact]
        public void ARuntimeWithoutItsDatabaseGetsItCreatedAndStartsAgainWhileAFailedStartShutsItDown()
        {
            var basePath = Path.Combine(Path.GetTempPath(), "zx-runtime-" + Guid.NewGuid().ToString("N"));
            var starts = new ConcurrentQueue<JObject>(new[]
            {
                new JObject { ["result"] = 2, ["feedback"] = new JObject { ["database_name"] = "app" } },
                Ok(),
                new JObject { ["result"] = 12, ["feedback"] = new JObject() }
            });
            using var admin = new FakeRuntimeAdmin(action =>
            {
                switch (action)
                {
                    case "start":
                        starts.TryDequeue(out var start);
                        return start;
                    case "get_ddl_commands":
                        return new JObject { ["result"] = 0, ["feedback"] = new JObject { ["ddl_commands"] = new JArray("CREATE TABLE app_order (id BIGINT)") } };
                    default:
                        return Ok();
                }
            });
            var handler = new CreatingStartupHandler();
            var controller = new RuntimeController(StartupManagerOfTheProgram(handler), SubscriberFactoryOfTheProgram());
            var info = new StartupInfo(Path.Combine(basePath, "runtime"), 8080, null, basePath);
            try
            {
                controller.Connect(new RALMETIXClient(admin.Url, Password("secret")));

                Assert.True(controller.Start(info));

                Assert.Equal(new[] { "app" }, handler.AskedToCreate);
                var executed = admin.Requests.Single(r => (string)r["action"] == "execute_ddl_commands");
                Assert.Equal("CREATE TABLE app_order (id BIGINT)", (string)executed["params"]["ddl_commands"][0]);
                var logged = Directory.GetFiles(Path.Combine(basePath, "data", "database"), "ddl-commands_*.sql").Single();
                Assert.Equal("CREATE TABLE app_order (id BIGINT);", File.ReadAllLines(logged).Single());
                var configured = admin.Requests.Single(r => (string)r["action"] == "update_app_container_configuration");
                Assert.Equal(8080, (int)configured["params"]["port"]);
                Assert.Equal(0, admin.Requests.Count(r => (string)r["action"] == "shutdown"));

                controller.Connect(new RALMETIXClient(admin.Url, Password("secret")));
                var failure = Assert.Throws<StartupFailedException>(() => controller.Start(info));

                Assert.Equal(StartResultType.StartupActionFailed, failure.Type);
                Assert.Equal(1, admin.Requests.Count(r => (string)r["action"] == "shutdown"));
                Assert.False(controller.IsConnected);
            }
            finally
            {
                if (Directory.Exists(basePath))
                {
                    Directory.Delete(basePath, true);
                }
            }
        }

        [Fact]
        public void AMalformedLogLineEndsTheLogConnectionAfterTheLinesBeforeIt()
        {
            var subscriber = SubscriberFactoryOfTheProgram().CreateSubscriber();
            var received = new BlockingCollection<LogLine>();
            var disconnected = new ManualResetEventSlim();
            subscriber.LogLineReceived += received.Add;
            subscriber.LoggingDisconnected += disconnected.Set;
            subscriber.StartListening();
            var tcpSubscriber = Assert.IsType<TcpJsonLogSubscriber>(subscriber);

            using (var runtime = new TcpClient())
            {
                runtime.Connect(tcpSubscriber.Address, tcpSubscriber.Port);
                using var writer = new StreamWriter(runtime.GetStream(), new UTF8Encoding(false));
                writer.Write("{\"level\":\"Error\",\"node\":\"Core\",\"message\":\"before\"}\n");
                writer.Write("level=Info message=not json\n");
                writer.Write("{\"level\":\"Info\",\"node\":\"Core\",\"message\":\"after\"}\n");
                writer.Flush();
            }

            Assert.True(disconnected.Wait(TimeSpan.FromSeconds(10)));
            Assert.True(received.TryTake(out var first, TimeSpan.FromSeconds(1)));
            Assert.Equal("before", first.Message);
            Assert.Equal(LogLevel.Error, first.Level);
            Assert.False(received.TryTake(out _, TimeSpan.FromMilliseconds(500)));
        }

        [Fact]
        public void ARuntimeRefusingTheLogSubscriberFailsTheStartWithItsMessageAndDropsTheConnection()
        {
            using var admin = new FakeRuntimeAdmin(_ => new JObject
            {
                ["result"] = 3,
                ["message"] = "Subscriber exists",
                ["cause"] = "duplicate name",
                ["stacktrace"] = ""
            });
            var controller = new RuntimeController(new StartedStartupManager(), SubscriberFactoryOfTheProgram());
            controller.Connect(new RALMETIXClient(admin.Url, Password("secret")));

            var exception = Assert.Throws<RALMETIXException>(() => controller.Start(null));

            Assert.True(exception.IsServerError);
            Assert.Equal("create_tcp_json_log_subscriber", exception.RequestActionName);
            Assert.Equal(3, exception.Result);
            Assert.Equal("Subscriber exists", exception.ServerMessage);
            Assert.False(controller.IsConnected);
        }
    }
}
