/*
 * Keeps the one current runtime client, routes modeler requests to it under a single lock, and
 * forwards log lines from a log subscriber as events. Connect and Disconnect swap the client and
 * raise IsConnectedChanged. Start registers logging, hands the client to the startup manager, and
 * disconnects again on any failure. Stop clears the client, saves its log levels and shuts the
 * runtime down. The isStopping flag lets a Start that fails during that shutdown return false
 * instead of throwing. Log levels saved by Stop are served while disconnected and pushed back to
 * the runtime on the next Start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Zenranix.Common;

namespace Zenranix.Modeler.RuntimeConnector
{
    [Utility.Service]
    public class RuntimeController : IRuntimeController
    {
        /// <summary>
        /// Serializes the client swaps in Connect and Disconnect with the requests that call into
        /// client.
        /// </summary>
        private readonly object clientLock = new object();

        private readonly IStartupManager startupManager;
        private readonly ILogSubscriberFactory logSubscriberFactory;

        private IM2EEClient client;

        /// <summary>
        /// Set by Stop and cleared at the beginning of Start; Start's catch reads it to tell a
        /// failure during stopping apart from a real startup error.
        /// </summary>
        private bool isStopping;

        private ILogSubscriber logSubscriber;

        /// <summary>
        /// Log levels captured by Stop, served by GetLogLevels while disconnected and restored in
        /// SubscribeToLogging; starts empty, and becomes null if Stop runs with a subscriber but no
        /// client.
        /// </summary>
        private Dictionary<string, string> logLevels;

        public RuntimeController(IStartupManager startupManager, ILogSubscriberFactory logSubscriberFactory)
        {
            this.startupManager = startupManager;
            this.logSubscriberFactory = logSubscriberFactory;
            logLevels = new Dictionary<string, string>();
        }

        /// <summary>
        /// Gets a value indicating whether a Zenranix application is running.
        /// </summary>
        public bool IsConnected => client != null;

        /// <summary>
        /// Occurs when a connection to a Zenranix application is established or lost.
        /// </summary>
        public event Action<IsConnectedChangedEventArgs> IsConnectedChanged;

        /// <summary>
        /// Occurs when a log line is received from a Zenranix application.
        /// </summary>
        public event Action<LogLine> LogLineReceived;

        /// <summary>
        /// Occurs when the TCP connection is disconnected.
        /// </summary>
        public event Action LoggingDisconnected;

        /// <summary>
        /// Used by the methods that must return runtime data; the void commands below do nothing
        /// when disconnected instead of throwing.
        /// </summary>
        private void EnsureConnected()
        {
            if (!IsConnected)
            {
                throw new InvalidOperationException("Not connected");
            }
        }

        /// <summary>
        /// Gives an empty name when no subscriber has been created yet, and that empty name is what
        /// the log-level calls then pass.
        /// </summary>
        private string GetLogSubscriberName()
        {
            if (logSubscriber == null)
            {
                return "";
            }

            return logSubscriber.Name;
        }

        public void Connect([NotNull] IM2EEClient _client)
        {
            if (_client == null)
            {
                throw new ArgumentNullException("_client");
            }

            lock (clientLock)
            {
                client = _client;
            }
            // Raised after the lock is released, so handlers run without clientLock held.
            RaiseIsConnectedChanged();
        }

        /// <summary>
        /// Closes the connection with the running Zenranix application.
        /// </summary>
        public void Disconnect()
        {
            lock (clientLock)
            {
                client = null;
            }
            RaiseIsConnectedChanged();
        }

        public Dictionary<string, string> GetLogLevels()
        {
            lock (clientLock)
            {
                // While connected, the levels come live from the runtime for the current
                // subscriber; otherwise the dictionary saved by the last Stop is returned.
                return IsConnected ? client.GetLogLevels(GetLogSubscriberName()) : logLevels;
            }
        }

        public void SetLogLevel(string node, string logLevel)
        {
            lock (clientLock)
            {
                if (IsConnected)
                {
                    client.SetLogLevel(GetLogSubscriberName(), node, logLevel);
                }
            }
        }

        public void StartBuiltInDatabaseBrowser()
        {
            lock (clientLock)
            {
                if (IsConnected)
                {
                    client.StartHsqldbGui();
                }
            }
        }

        public IList<RuntimeThreadInfo> GetRuntimeThreads()
        {
            lock (clientLock)
            {
                EnsureConnected();

                return client.GetAllRuntimeThreads();
            }
        }

        public JsonElement? ExecutePreviewAction(string actionName, IDictionary<string, string> parameters)
        {
            lock (clientLock)
            {
                EnsureConnected();

                return client.ExecutePreviewAction(actionName, parameters);
            }
        }

        public void ReloadModel(string deploymentId, LogLevel autoSubscribeLogLevel = LogLevel.Info)
        {
            lock (clientLock)
            {
                if (IsConnected)
                {
                    startupManager.PerformReload(deploymentId, client);
                }
            }
            // Reached with the client still set only when PerformReload did not throw, so
            // listeners get an IsConnectedChanged with true after each reload even though the
            // connection state is unchanged.
            if (IsConnected)
            {
                RaiseIsConnectedChanged();
            }
        }

        public void UpdateStyling()
        {
            lock (clientLock)
            {
                if (IsConnected)
                {
                    client.UpdateStyling();
                }
            }
        }

        /// <summary>
        /// Waits for the runtime to report it is running and subscribes to log messages.
        /// </summary>
        /// <param name="info"> All necessary startup information for launching a runtime </param>
        /// <param name="deploymentId"> OPTIONAL: Deployment ID for piping runtime start events to analytics. Leave as null to disable.</param>
        /// <exception cref="StartupFailedException">Thrown when the runtime fails with a reason</exception>
        /// <exception cref="Exception">Thrown when the runtime fails with an error</exception>
        public bool Start(StartupInfo info, [CanBeNull] string deploymentId = null, LogLevel autoSubscribeLogLevel = LogLevel.Info)
        {
            using (Utility.Profiling.PerformanceLogger.Measure(509))
            {
                // Works on a snapshot of client, so the later calls keep a client even if Stop
                // clears the field during startup; with no client it reports failure without
                // trying.
                IM2EEClient localClient = client;
                if (localClient == null)
                {
                    return false;
                }

                // Reset before startup so a Stop from an earlier run does not turn this run's
                // errors into a quiet false.
                isStopping = false;

                bool success = false;
                try
                {
                    SubscribeToLogging(localClient, autoSubscribeLogLevel);
                    success = startupManager.PerformStartup(info, deploymentId, localClient);
                    return success;
                }
                catch (Exception)
                {
                    // Stop ran during startup, so the exception is reported as a plain false
                    // instead of being rethrown.
                    if (isStopping)
                    {
                        return false;
                    }

                    throw;
                }
                finally
                {
                    // Covers both a false result and an exception, clearing the client and raising
                    // IsConnectedChanged with false.
                    if (!success)
                    {
                        Disconnect();
                    }
                }
            }
        }

        public void Stop()
        {
            // Captured before Disconnect clears the field, so the client can still be asked for
            // log levels and told to shut down.
            var localClient = client;
            Disconnect();
            // Set after Disconnect and before Shutdown, so a concurrent Start whose calls fail
            // from the shutdown sees the flag in its catch.
            isStopping = true;

            if (logSubscriber != null)
            {
                // Levels are read before Shutdown is sent, for GetLogLevels and the next Start to
                // use.
                logLevels = localClient?.GetLogLevels(logSubscriber.Name);
            }

            if (localClient != null)
            {
                localClient.Shutdown();
            }
        }

        /// <summary>
        /// Forwards the new subscriber's events to this controller's events, starts it listening,
        /// and makes it the current subscriber whose name every log-level call uses.
        /// </summary>
        public ILogSubscriber CreateLogSubscriber()
        {
            ILogSubscriber subscriber = logSubscriberFactory.CreateSubscriber();

            subscriber.LogLineReceived += RaiseLogLineReceived;
            subscriber.LoggingDisconnected += RaiseLoggingDisconnected;
            subscriber.StartListening();

            logSubscriber = subscriber;
            return logSubscriber;
        }

        private void SubscribeToLogging(IM2EEClient zeeClient, LogLevel autoSubscribeLevel)
        {
            if (logSubscriber == null)
            {
                CreateLogSubscriber();
            }

            // Only a TCP JSON subscriber is registered with the runtime, using its address and
            // port; other subscriber kinds are created but not registered here.
            if (logSubscriber is TcpJsonLogSubscriber tcpJsonLogSubscriber)
            {
                zeeClient.CreateTcpJsonLogSubscriber(logSubscriber.Name, autoSubscribeLevel, tcpJsonLogSubscriber.Address.ToString(),
                    tcpJsonLogSubscriber.Port);

                // Re-applies the levels saved by the last Stop so they carry over to the restarted
                // runtime; skipped when Stop left logLevels null.
                if (logLevels != null)
                {
                    zeeClient.SetLogLevels(logSubscriber.Name, logLevels, true);
                }
            }
        }

        private void RaiseIsConnectedChanged()
        {
            var args = new IsConnectedChangedEventArgs(IsConnected);
            IsConnectedChanged?.Invoke(args);
        }

        private void RaiseLogLineReceived(LogLine logLine)
        {
            LogLineReceived?.Invoke(logLine);
        }

        private void RaiseLoggingDisconnected()
        {
            LoggingDisconnected?.Invoke();
        }
    }
}
