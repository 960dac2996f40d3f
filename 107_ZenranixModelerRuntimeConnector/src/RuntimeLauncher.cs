/*
 * Starts the runtime as a Java process through the process runner, writes its console output to a
 * log file, and waits until the runtime answers pings. LaunchRuntime builds the admin client,
 * calls StartRALMETIXServer to spawn the process, then calls EnsureStarted to poll it.
 * EnsureStarted turns a timeout or an early exit into a specific exception, which for a general
 * failure carries the log file text. The Exited handler records the exit code, closes the log and
 * clears javaProcess, which EnsureStarted and EnsureStopped both poll. ForceQuit kills the process
 * and flags the launch so that its failure surfaces as an aborted launch.
 */
using System;
using System.Diagnostics;
using System.IO;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Processes;

namespace Zenranix.Modeler.RuntimeConnector
{
    [Utility.Service]
    public class RuntimeLauncher : IRuntimeLauncher
    {
        /// <summary>
        /// Exit codes that EnsureStarted maps to PortInUseException and InvalidJdkException; any
        /// other code leads to UnableToStartServerException.
        /// </summary>
        private const int EXIT_CODE_ADMIN_PORT_IN_USE = 2;
        private const int EXIT_CODE_INVALID_JDK_VERSION = 4;

        /// <summary>
        /// Maximum wait in EnsureStarted, in milliseconds because it is compared with
        /// TotalMilliseconds: 100000 ms is 100 seconds.
        /// </summary>
        private const int FELIX_START_TIMEOUT = 100000;
        private readonly IFileSystem fileSystem;
        private readonly IProcessRunner processRunner;
        private readonly ILogger logger;

        /// <summary>
        /// The running Java process; null before launch, after it exits, or when starting it
        /// failed.
        /// </summary>
        private Process javaProcess;

        /// <summary>
        /// Exit code stored by the Exited handler; starts at -1, which EnsureStarted handles like
        /// any unknown code.
        /// </summary>
        private int lastExitCode;

        /// <summary>
        /// Set by ForceQuit and cleared at each launch; LaunchRuntime checks it to report failures
        /// as an aborted launch.
        /// </summary>
        private bool forceQuitting;

        public RuntimeLauncher(IFileSystem fileSystem, IProcessRunner processRunner, ILogManager logManager)
        {
            this.fileSystem = fileSystem;
            this.processRunner = processRunner;
            this.logger = logManager.GetCurrentClassLogger();

            javaProcess = null;
            lastExitCode = -1;
        }

        public event Action ProcessExited;

        public IM2EEClient LaunchRuntime(LaunchConfig launchConfig, [CanBeNull] string configFile)
        {
            this.forceQuitting = false;
            var ralmeTixClient = new RALMETIXClient("http://" + launchConfig.ServerHost + ":" + launchConfig.ServerPort + "/", launchConfig.ServerPassword);
            var client = configFile == null ? (IM2EEClient)ralmeTixClient : new ConfigFileRALMETIXClient(ralmeTixClient);

            string logFileLocation = Path.Combine(launchConfig.RALMETIXLogDir, "ralmetix_log.txt");

            try
            {
                StartRALMETIXServer(launchConfig, logFileLocation, configFile);
                EnsureStarted(logFileLocation, launchConfig.ServerPort, client);
            }
            catch
            {
                // Any failure after ForceQuit, such as the poll loop finding the killed process,
                // becomes LaunchSequenceAbortedException instead of its own exception.
                if (this.forceQuitting)
                {
                    throw new LaunchSequenceAbortedException();
                }

                throw;
            }

            return client;
        }

        public void StartRALMETIXServer(LaunchConfig launchConfig, string logFileLocation, string configFile)
        {
            var processInfo = CreateRuntimeLauncherProcessInfo(launchConfig, configFile);

            javaProcess = processRunner.CreateProcess(processInfo);
            

            // Output handlers are attached before the process is run, and the writer is captured
            // by the Exited lambda so it is closed when the process ends.
            StreamWriter logWriter = SetLogWriter(this.javaProcess, logFileLocation);
            javaProcess.Exited += (s, e) => javaProcess_Exited(logWriter);

            try
            {
                processRunner.RunProcessAsynchronously(this.javaProcess, processInfo);
            }
            catch
            {
                // On a failed start, the writer is closed here and javaProcess is cleared before
                // the error is rethrown.
                CloseLogWriter(logWriter);
                javaProcess = null;
                throw;
            }
        }

        /// <summary>
        /// Runs when the process ends; every exception is logged at debug level instead of leaving
        /// the event handler.
        /// </summary>
        private void javaProcess_Exited(StreamWriter logWriter)
        {
            try
            {
                try
                {
                    // Stored before javaProcess is cleared, so EnsureStarted can map the code once
                    // IsProcessRunning reports the process gone.
                    this.lastExitCode = javaProcess.ExitCode;
                }
                catch (Exception e)
                {
                    LoggerUtil.DebugException(this.logger, "Exception while getting the exit code of the Java process", e);
                }

                CloseLogWriter(logWriter);

                javaProcess = null;
                
                // Copied to a local before the null check, so a handler removed in between cannot
                // cause a call on null.
                var exited = ProcessExited;
                exited?.Invoke();
            }
            catch (Exception e)
            {
                LoggerUtil.DebugException(this.logger, "Exception occurred while handling Java process termination", e);
            }
        }

        private void CloseLogWriter(StreamWriter logWriter)
        {
            try
            {
                logWriter.Close();
            }
            catch (Exception e)
            {
                LoggerUtil.DebugException(this.logger, "Exception occurred while closing the log writer", e);
            }
        }

        public void ForceQuit()
        {
            try
            {
                // Set before Kill, so LaunchRuntime's catch already sees the flag when the killed
                // process makes EnsureStarted throw; if javaProcess is null, the resulting
                // exception is only logged.
                forceQuitting = true;

                javaProcess.Kill();
            }
            catch (Exception e)
            {
                LoggerUtil.DebugException(this.logger, "Exception occurred while force quitting the runtime", e);
            }
        }

        private static ProcessInfo CreateRuntimeLauncherProcessInfo(LaunchConfig launchConfig, [CanBeNull] string configFile)
        {
            // Resolves to runtime/launcher/runtimelauncher.jar under the install directory.
            var runtimeLauncherJar = Path.Combine(launchConfig.ZenranixInstallDir, "runtime", "launcher", "runtimelauncher.jar");

            // The command line is the configured JVM arguments, a live-preview system property,
            // then -jar with the quoted launcher jar and the quoted base directory.
            var arguments = $"{launchConfig.JvmArguments} -Dmendix.live-preview=enabled -jar \"{runtimeLauncherJar}\" \"{launchConfig.BaseDir}\"";

            if (configFile != null)
            {
                // The config file path, when given, is appended as one more quoted argument.
                arguments += " \"" + configFile + "\"";
            }

            var processInfo = new ProcessInfo()
            {
                FileName = launchConfig.JvmExePath,
                WorkingDirectory = launchConfig.BaseDir,
                Arguments = arguments
            };

            processInfo.EnvironmentVariables.Add("MX_INSTALL_PATH", launchConfig.ZenranixInstallDir);
            processInfo.EnvironmentVariables.Add("RALMETIX_ADMIN_PORT", launchConfig.ServerPort.ToString());
            // The admin port and password reach the process through environment variables, the
            // password converted from its SecureString to a plain string.
            processInfo.EnvironmentVariables.Add("RALMETIX_ADMIN_PASS", SecureStringUtil.ToUnsecuredString(launchConfig.ServerPassword));

            // SystemRoot is the parent of the system directory. For example, C:\Windows\System32
            // gives C:\Windows. Under Mono on Linux there is no system directory (an empty path), and no SystemRoot.
            var systemDirectoryParent = string.IsNullOrEmpty(Environment.SystemDirectory) ? null : new DirectoryInfo(Environment.SystemDirectory).Parent;
            if (systemDirectoryParent != null)
            {
                processInfo.EnvironmentVariables.Add("SystemRoot", systemDirectoryParent.FullName);
            }

            // If enabled, configure RALMETIX to listen for admin connections on all network interfaces in addition to the localhost address
            // (this is used for accessing the metrics endpoint from Prometheus, for example).
            if (launchConfig.ServerPortPublic)
            {
                processInfo.EnvironmentVariables.Add("RALMETIX_ADMIN_LISTEN_ADDRESSES", "*");
            }

            return processInfo;
        }

        private StreamWriter SetLogWriter(Process process, string logFileLocation)
        {
            // The path is checked through the file system service before the file is created;
            // AutoFlush writes each line to the file at once, so ReadAllText in EnsureStarted sees
            // the output up to the failure.
            fileSystem.EnsurePathSafety(logFileLocation);
            StreamWriter logWriter = fileSystem.OpenNewTextFileForWriting(logFileLocation);
            logWriter.AutoFlush = true;

            // Standard output and standard error go to the same file; a failed write is logged
            // rather than thrown inside the process event.
            process.OutputDataReceived += (s, e) =>
            {
                try
                {
                    logWriter.WriteLine(e.Data);
                }
                catch (Exception exception)
                {
                    LoggerUtil.DebugException(this.logger, "Error occurred while writing standard output to the log writer", exception);
                }
            };

            process.ErrorDataReceived += (s, e) =>
            {
                try
                {
                    logWriter.WriteLine(e.Data);
                }
                catch (Exception exception)
                {
                    LoggerUtil.DebugException(this.logger, "Error occurred while writing error output to the log writer", exception);
                }
            };
            return logWriter;
        }

        private void EnsureStarted(string logFileLocation, int serverPort, IM2EEClient client)
        {
            // Polls until the timeout passes, the process stops running, or a ping succeeds,
            // sleeping 100 ms between rounds.
            var start = DateTime.Now;
            LoggerUtil.Debug(this.logger, "Waiting for the RALMETIX server to respond to ping request");

            while (true)
            {
                if ((DateTime.Now - start).TotalMilliseconds >= FELIX_START_TIMEOUT)
                {
                    LoggerUtil.Debug(this.logger, $"Timeout ({FELIX_START_TIMEOUT} ms) exceeded while waiting for the RALMETIX server to come online");

                    // Here we need to make sure the process is stopped, otherwise modeler will
                    // think the server is started while in reality there is zombie thread running
                    var process = javaProcess;
                    // The process is killed and awaited before throwing, so it is not left running
                    // after the launch fails; the exception carries the full log file text.
                    process.Kill();
                    process.WaitForExit();
                    throw new UnableToStartServerException(fileSystem.ReadAllText(logFileLocation));
                }

                if (!this.processRunner.IsProcessRunning(this.javaProcess))
                {
                    // Example: exit code 2 throws PortInUseException for serverPort, 4 throws
                    // InvalidJdkException, and anything else, including the initial -1, throws
                    // with the log file contents.
                    switch (this.lastExitCode)
                    {
                        case EXIT_CODE_ADMIN_PORT_IN_USE:
                            LoggerUtil.Debug(this.logger, $"Failed to start server because port {serverPort} is in use");
                            throw new PortInUseException(serverPort);

                        case EXIT_CODE_INVALID_JDK_VERSION:
                            LoggerUtil.Debug(this.logger, "Failed to start server because of an invalid JDK version");
                            throw new InvalidJdkException();
                    
                        default:
                            LoggerUtil.Debug(this.logger, $"Failed to start server (exit code {this.lastExitCode})");

                            /*We collect the error output from the ralmetix log to display on the user facing frontend*/
                            throw new UnableToStartServerException(fileSystem.ReadAllText(logFileLocation));
                    }
                }

                // Pinged only while the process is running; a false answer leads to another round.
                if (client.Ping(5000))
                {
                    LoggerUtil.Debug(this.logger, "Successfully pinged the RALMETIX server");
                    return;
                }

                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Returns true as soon as the process is seen not running, or false once more than
        /// maxTimeout ms have passed; with the default 5000 and 100 ms sleeps, that is about 50
        /// checks.
        /// </summary>
        public bool EnsureStopped(int maxTimeout = 5000)
        {
            var startStopEnsureTime = DateTime.Now;
            var didStop = false;
            while (!didStop)
            {
                if ((DateTime.Now - startStopEnsureTime).TotalMilliseconds > maxTimeout)
                {
                    break;
                }
                
                if (processRunner.IsProcessRunning(javaProcess))
                {
                    System.Threading.Thread.Sleep(100);
                }
                else
                {
                    didStop = true;
                }
            }

            return didStop;
        }
    }
}
