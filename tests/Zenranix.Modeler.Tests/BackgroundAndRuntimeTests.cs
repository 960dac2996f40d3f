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

        public sealed class Go { }

        public sealed class RunArguments : Zenranix.Modeler.Core.Background.Activities.ActivityArguments
        {
            public RunArguments(string from) => From = from;

            public string From { get; }
        }

        /// <summary>
        /// A background activity whose jobs wait for a <see cref="Go"/> and then run until they are terminated, each
        /// suggesting the engine's throttling strategy (which retries a job that did not succeed), at once and with the
        /// arguments "retry". Records where each run's arguments came from.
        /// </summary>
        [Utility.Service]
        public sealed class UntilTerminatedActivity : Zenranix.Modeler.Core.Background.Activities.Activity<RunArguments>
        {
            public static readonly BlockingCollection<string> Runs = new BlockingCollection<string>();

            public UntilTerminatedActivity(Zenranix.Modeler.Core.State.IRootContext rootContext) : base(rootContext) { }

            public override string Title => "Until terminated";
            public override string Description => "Runs until it is terminated";
            public override string ContextSlug => "until-terminated";

            protected override Task Execute(RunArguments arguments, Zenranix.Modeler.Core.Background.Engine.Pool.Jobs.IJobExecutionContext context)
            {
                context.SuggestStrategy(new Zenranix.Modeler.Core.Background.Engine.Pool.Scheduling.ThrottlingSchedulingStrategy(
                    new Zenranix.Modeler.Core.Background.Engine.Pool.Scheduling.ThrottlingSettings(TimeSpan.Zero, 0, 1), new RunArguments("retry"), rootContext));
                Runs.Add(arguments.From);
                return Task.Delay(Timeout.Infinite, context.CancellationToken);
            }

            protected override void Configure(Zenranix.Modeler.Core.Background.Activities.Config.IActivityConfigurationBuilder<RunArguments> config) =>
                config.TriggeredBy<Go>(null, go => new RunArguments("event"), null);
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

        // The runtime stand-in of stubs/RuntimeServer on a free port of this machine, running the deployment folder given.
        private static (RuntimeServer.RuntimeServer Runtime, RALMETIXClient Client) StartRuntime(string baseDir)
        {
            var port = TestApps.FreeLocalPort();
            return (new RuntimeServer.RuntimeServer(port, "secret", baseDir), new RALMETIXClient($"http://localhost:{port}/", Password("secret")));
        }

        // A controller of the program connected to the runtime stand-in, which runs a new deployment folder (holding the
        // database "default" when asked), and the startup information of that folder.
        private static (RuntimeServer.RuntimeServer Runtime, RALMETIXClient Client, RuntimeController Controller, StartupInfo Info) Connected(bool withDatabase)
        {
            var basePath = Path.Combine(Path.GetTempPath(), "zx-runtime-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(withDatabase ? Path.Combine(basePath, "data", "database", "hsqldb", "default") : basePath);
            var (runtime, client) = StartRuntime(basePath);
            var controller = new RuntimeController(StartupManagerOfTheProgram(new CreatingStartupHandler()), SubscriberFactoryOfTheProgram());
            controller.Connect(client);
            return (runtime, client, controller, new StartupInfo(Path.Combine(basePath, "runtime"), 8080, null, basePath));
        }

        private static string[] Actions(RuntimeServer.RuntimeServer runtime) => runtime.Requests.Select(r => (string)r["action"]).ToArray();

        // Run Locally on the app, as the run button does (the active configuration), with Gradle's stand-in (whose script
        // gets the lines given) and the JDK setting's java (the folder jdk of stubs/RuntimeServer's output, whose
        // bin/java.exe runs the runtime stand-in); the IDE's question whether to create a missing database gets the answer
        // given. Gives the local runner and the log lines that reach the console's controller.
        private static (Runners.ILocalRunner Runner, BlockingCollection<LogLine> Shown) RunLocally(TestApps app, string answer, string gradleSteps = "")
        {
            var settings = app.Container.Resolve<Main.IModelerSettingsManager>().Settings;
            settings.GradleLocation = DeploymentTests.GradleStandIn(app.Directory).home;
            File.AppendAllText(Path.Combine(settings.GradleLocation, "bin", "gradle.bat"), gradleSteps);
            settings.JdkLocations[app.Project.Settings.RuntimeSettings.JavaVersion] =
                Path.Combine(Path.GetDirectoryName(typeof(RuntimeServer.RuntimeServer).Assembly.Location), "jdk");
            var runner = app.Container.Resolve<Runners.ILocalRunner>();
            // As the Run menu's Default Log Level sets it.
            runner.AutoSubscribeLogLevel = LogLevel.Info;
            var shown = new BlockingCollection<LogLine>();
            runner.RuntimeController.LogLineReceived += shown.Add;

            using (StartTests.ClickWhenShown(form => form.Name == "DialogUtil", answer))
            {
                app.Container.Resolve<Deployment.IDeployAndRunUtil>().Run(app.Project, app.Project.Settings.ConfigurationSettings.ActiveConfiguration);
                for (var waited = 0; runner.RuntimeStatus != Runners.ServiceStatus.Started && waited < 600; waited++)
                    Thread.Sleep(100);
            }
            return (runner, shown);
        }

        // A running background job that is terminated ends as terminated before the engine schedules its next job, so a
        // throttling strategy it suggested, which retries only a job that did not succeed or was not terminated, retries
        // nothing: the next job waits for its event again.
        [Fact]
        public void ATerminatedJobEndsAsTerminatedSoItsThrottlingStrategyDoesNotRunItAgain()
        {
            var container = TestApps.CreateContainer(typeof(UntilTerminatedActivity));
            var jobs = container.Resolve<Zenranix.Modeler.Core.Background.IJobManager>();
            using var app = TestApps.Create(container, "Jobs", "Sales");
            string run;
            // The lane schedules its job on the engine's next tick: Go is sent until the job takes one.
            do
                jobs.Handle(new Go());
            while (!UntilTerminatedActivity.Runs.TryTake(out run, 500));
            Assert.Equal("event", run);
            Assert.True(jobs.TryFindRunningJob<UntilTerminatedActivity>(out var job));

            Assert.True(jobs.Terminate(job).Wait(TimeSpan.FromSeconds(30)));
            jobs.Handle(new Go());

            Assert.True(UntilTerminatedActivity.Runs.TryTake(out run, TimeSpan.FromSeconds(30)));
            Assert.Equal("event", run);
            Assert.Equal(Zenranix.Modeler.Core.Background.Engine.Pool.Jobs.JobResult.Termination, job.Result);
        }

        // Run Locally on a new app: the app is deployed, the runtime is started through the JDK
        // setting's java, the database it lacks is created when the IDE asks, the lines it logs reach the console's
        // controller, and Stop shuts it down.
        [Fact]
        public void RunLocallyDeploysANewAppStartsTheRuntimeThroughTheJdkSettingShowsItsLogAndStopsIt()
        {
            using var app = TestApps.Create(TestApps.Core, "Orders", "Sales");

            var (runner, shown) = RunLocally(app, "&Yes");

            Assert.Equal(Runners.ServiceStatus.Started, runner.RuntimeStatus);
            Assert.True(File.Exists(Path.Combine(app.Project.DeploymentDir, "model", "metadata.json")));
            Assert.True(Directory.Exists(Path.Combine(app.Project.DeploymentDir, "data", "database")));
            var messages = new List<string>();
            while (messages.Count < 3 && shown.TryTake(out var line, TimeSpan.FromSeconds(10)))
                messages.Add(line.Message);
            Assert.Contains(messages, m => m.StartsWith("Runtime successfully started"));

            Assert.True(runner.Stop());
            Assert.Equal(Runners.ServiceStatus.Stopped, runner.RuntimeStatus);
        }

        // Run Locally on an app whose data snapshot (the Version Control menu's "Add Snapshot of Data",
        // of the built-in database a run left) is restored into its new deployment by the build's deploy step, as the
        // IDE's variables.gradle asks (Gradle's stand-in does that step of build.gradle): the runtime finds the database
        // where the IDE keeps it and starts on it, with no question of creating it (a question would be answered no).
        [Fact]
        public void RunLocallyOnAnAppWhoseDataSnapshotWasRestoredStartsOnItsDatabase()
        {
            using var app = TestApps.Create(TestApps.Core, "Orders", "Sales");
            var database = Path.Combine(app.Project.HsqldbDir, "default");
            Directory.CreateDirectory(database);
            File.WriteAllText(Path.Combine(database, "default.script"), "CREATE SCHEMA PUBLIC AUTHORIZATION DBA");
            Directory.CreateDirectory(app.Project.FilesDir);
            app.Container.Resolve<VersionControl.IRevSnapshotter>().CreateSnapshot(app.Project);
            Directory.Delete(app.Project.DataDir, true);

            var (runner, shown) = RunLocally(app, "&No", "case \"$*\" in *deploy*) grep -q 'extractDataSnapshot = true' variables.gradle && " +
                "python3 -m zipfile -e \"$(sed -n 's/.*dataSnapshotFile = \"\\(.*\\)\"/\\1/p' variables.gradle)\" . ;; esac\n");

            Assert.Equal(Runners.ServiceStatus.Started, runner.RuntimeStatus);
            Assert.True(File.Exists(Path.Combine(database, "default.script")));
            var messages = new List<string>();
            while (shown.TryTake(out var line, TimeSpan.FromSeconds(2)))
                messages.Add(line.Message);
            Assert.Contains(messages, m => m.StartsWith("Runtime successfully started"));
            Assert.DoesNotContain(messages, m => m.StartsWith("Database"));
            Assert.True(runner.Stop());
        }

        [Fact]
        public void AStartedRuntimeIsToldWhereToSendItsLogAndTheLinesItSendsAtThatLevelArriveAtTheController()
        {
            var (runtime, _, controller, info) = Connected(false);
            using var _ = runtime;
            var received = new BlockingCollection<LogLine>();
            var disconnected = new ManualResetEventSlim();
            controller.LogLineReceived += received.Add;
            controller.LoggingDisconnected += disconnected.Set;
            info.Configuration["DatabaseName"] = "app";

            var started = controller.Start(info, autoSubscribeLogLevel: LogLevel.Warning);

            Assert.True(started);
            Assert.True(controller.IsConnected);
            var request = runtime.Requests.First();
            Assert.Equal("create_tcp_json_log_subscriber", (string)request["action"]);
            Assert.Equal("Warning", (string)request["params"]["auto_subscribe_level"]);
            Assert.StartsWith(nameof(TcpJsonLogSubscriber), (string)request["params"]["name"]);
            // The missing database is a warning; its creation and the start are Info, below the subscriber's level.
            Assert.True(received.TryTake(out var line, TimeSpan.FromSeconds(10)));
            Assert.Equal((LogLevel.Warning, "Database 'app' does not exist."), (line.Level, line.Message));
            Assert.Equal(DateTime.Today, line.TimeStamp.Date);
            controller.Stop();
            Assert.True(disconnected.Wait(TimeSpan.FromSeconds(10)));
            Assert.Empty(received);
        }

        [Fact]
        public void LogLevelsReadAtStopAreForcedOntoTheNextSubscriberAtTheNextStart()
        {
            var (runtime, client, controller, info) = Connected(true);
            using var _ = runtime;
            Assert.True(controller.Start(info));
            controller.SetLogLevel("Core", "Debug");

            controller.Stop();

            Assert.False(controller.IsConnected);
            Assert.Equal("Debug", controller.GetLogLevels()["Core"]);
            // As the local runner does at each launch: a new subscriber, then the start.
            var second = controller.CreateLogSubscriber();
            controller.Connect(client);
            Assert.True(controller.Start(info));
            Assert.Equal(new[] { "get_log_levels", "shutdown", "create_tcp_json_log_subscriber", "set_log_levels", "start_logging" },
                Actions(runtime).SkipWhile(a => a != "get_log_levels").Take(5).ToArray());
            var reapplied = runtime.Requests.Last(r => (string)r["action"] == "set_log_levels")["params"];
            Assert.Equal(second.Name, (string)reapplied["subscriber_name"]);
            Assert.Equal("Debug", (string)reapplied["levels"]["Core"]);
            Assert.True((bool)reapplied["force"]);
        }

        // A model reload on a connected runtime tells the connection's listeners, as the controller's contract says.
        [Fact]
        public void AReloadOfTheModelRaisesIsConnectedChanged()
        {
            var (runtime, _, controller, info) = Connected(true);
            using var _ = runtime;
            Assert.True(controller.Start(info));
            var raised = new List<bool>();
            controller.IsConnectedChanged += e => raised.Add(e.IsConnected);

            controller.ReloadModel(null);

            Assert.Equal(new[] { true }, raised);
        }

        [Fact]
        public void ARuntimeWithoutItsDatabaseGetsItCreatedAndStartsAgainWhileAFailedStartShutsItDown()
        {
            var basePath = Path.Combine(Path.GetTempPath(), "zx-runtime-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(basePath);
            var handler = new CreatingStartupHandler();
            var controller = new RuntimeController(StartupManagerOfTheProgram(handler), SubscriberFactoryOfTheProgram());
            var info = new StartupInfo(Path.Combine(basePath, "runtime"), 8080, null, basePath);
            info.Configuration["DatabaseName"] = "app";
            try
            {
                var (runtime, client) = StartRuntime(basePath);
                using (runtime)
                {
                    controller.Connect(client);

                    Assert.True(controller.Start(info));

                    Assert.Equal(new[] { "app" }, handler.AskedToCreate);
                    Assert.Equal(new[] { "start", "get_ddl_commands", "execute_ddl_commands", "start" },
                        Actions(runtime).Where(a => a == "start" || a.EndsWith("ddl_commands")).ToArray());
                    Assert.True(Directory.Exists(Path.Combine(basePath, "data", "database", "hsqldb", "app")));
                    Assert.Single(Directory.GetFiles(Path.Combine(basePath, "data", "database"), "ddl-commands_*.sql"));
                    var configured = runtime.Requests.Single(r => (string)r["action"] == "update_app_container_configuration");
                    Assert.Equal(8080, (int)configured["params"]["port"]);
                    Assert.DoesNotContain("shutdown", Actions(runtime));
                    controller.Stop();
                }

                // A runtime whose deployment folder is gone fails its start.
                var (moved, movedClient) = StartRuntime(basePath + "-moved");
                using (moved)
                {
                    controller.CreateLogSubscriber();
                    controller.Connect(movedClient);
                    var failure = Assert.Throws<StartupFailedException>(() => controller.Start(info));

                    Assert.Equal(StartResultType.MissingBasePath, failure.Type);
                    Assert.Equal("shutdown", Actions(moved).Last());
                    Assert.False(controller.IsConnected);
                }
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
            var (runtime, client, controller, info) = Connected(true);
            using var _ = runtime;
            Assert.True(controller.Start(info));

            // Connected again to the same runtime, without a stop: its subscriber exists there already.
            controller.Connect(client);
            var exception = Assert.Throws<RALMETIXException>(() => controller.Start(info));

            Assert.True(exception.IsServerError);
            Assert.Equal("create_tcp_json_log_subscriber", exception.RequestActionName);
            Assert.Equal("Subscriber exists", exception.ServerMessage);
            Assert.False(controller.IsConnected);
        }
    }
}
