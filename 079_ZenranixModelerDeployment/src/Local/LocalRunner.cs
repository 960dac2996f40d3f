/*
 * Runs a project locally by deploying it and then either reloading the model in the already
 * running runtime or starting the runtime, the optional modern web client bundler and the optional
 * native packager from scratch. Run first asks the snapshot manager whether the running runtime
 * can take the changes. If it cannot, Run stops everything, and a stop that does not complete
 * aborts the run before deployment. Launches run through the background executor with success and
 * failure callbacks. The three status properties and AdminPassword are shared state, written by
 * those callbacks, by the bundler status stream and by the process-exit and packager-stopped
 * handlers. Most public events are raised asynchronously through the GUI thread executor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Security;
using Zenranix.Common;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Deployment.Events;
using Zenranix.Modeler.Deployment.Local.Optimizations;
using Zenranix.Modeler.Deployment.Native;
using Zenranix.Modeler.Deployment.Web;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.RuntimeConnector;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Help;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Profiling;
using Zenranix.Modeler.Utility.Progress;
using LogLevel = Zenranix.Modeler.RuntimeConnector.LogLevel;
using IGuiThreadExecutor = Zenranix.Modeler.Controls.IGuiThreadExecutor;
using DeploymentStartAnalyticsEvent = Zenranix.Modeler.Deployment.Events.DeploymentStartAnalyticsEvent;
using DeploymentCompletedAnalyticsEvent = Zenranix.Modeler.Deployment.Events.DeploymentCompletedAnalyticsEvent;

namespace Zenranix.Modeler.Deployment.Local
{
    /// <summary>
    /// The status properties and AdminPassword are mutable state. They are written both from direct
    /// calls such as Run and Stop and from callbacks of the background executor, the bundler status
    /// stream and the launcher and packager events.
    /// </summary>
    [Service]
    internal class LocalRunner : ILocalRunner
    {
        private readonly IDeployer deployer;
        private readonly ILaunchConfigFactory launchConfigFactory;
        private readonly IRuntimeLauncher runtimeLauncher;
        private readonly IStartupInfoProvider startupInfoProvider;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly ISnapshotManager snapshotManager;
        private readonly IJavaLocationProvider javaLocationProvider;
        private readonly IHelpPageOpener helpPageOpener;
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly INativePackagerManager nativePackagerManager;
        private readonly IDialogs messageDialogs;
        private readonly ILogger logger;
        private readonly IProtectedModulesUnlocker protectedModulesUnlocker;
        private readonly IProgressDialog progressDialog;
        private readonly IM2EEErrorHandler errorHandler;
        private readonly IModernWebBundlerManager modernWebModernWebServingBundler;
        private readonly IModernWebClientSettingProvider modernWebClientSettingProvider;
        private readonly IBackgroundExecutor backgroundExecutor;
        private readonly IFileSystem fileSystem;
        private readonly IOptionProvider optionProvider;
        /// <summary>
        /// Holds the subscription to the bundler's Status stream. LaunchModernWebBundler disposes
        /// it before subscribing again, so a relaunch does not leave an earlier subscription also
        /// reacting to status changes.
        /// </summary>
        private IDisposable modernWebModernWebBundlerStatusSubscription;
        /// <summary>
        /// The log level passed to the runtime start call, to bundler-triggered model reloads and
        /// to the log subscriber in the runtime config file. The constructor initialises it to
        /// Critical, while FastStart passes Critical directly instead of reading this property.
        /// </summary>
        public LogLevel AutoSubscribeLogLevel { get; set; }
        

        /// <summary>
        /// projectManager and modelerSettingsManager are used only here, for event subscriptions
        /// and the initial snapshot setting, and are not stored.
        /// </summary>
        public LocalRunner(IDeployer deployer,
            ILaunchConfigFactory launchConfigFactory,
            IRuntimeLauncher runtimeLauncher,
            IRuntimeController runtimeController,
            IStartupInfoProvider startupInfoProvider,
            IGuiThreadExecutor guiThreadExecutor,
            ISnapshotManager snapshotManager,
            IJavaLocationProvider javaLocationProvider,
            IProjectManager projectManager,
            IModelerSettingsManager modelerSettingsManager,
            IHelpPageOpener helpPageOpener,
            IAnalyticsEventManager analyticsEventManager,
            INativePackagerManager nativePackagerManager,
            IDialogs messageDialogs,
            ILogManager logManager,
            IProtectedModulesUnlocker protectedModulesUnlocker,
            IProgressDialog progressDialog,
            IM2EEErrorHandler errorHandler,
            IModernWebBundlerManager modernWebModernWebServingBundler,
            IModernWebClientSettingProvider modernWebClientSettingProvider,
            IBackgroundExecutor backgroundExecutor,
            IFileSystem fileSystem,
            IOptionProvider optionProvider)
        {
            this.deployer = deployer;
            this.launchConfigFactory = launchConfigFactory;
            this.runtimeLauncher = runtimeLauncher;
            RuntimeController = runtimeController;
            this.startupInfoProvider = startupInfoProvider;
            this.guiThreadExecutor = guiThreadExecutor;
            this.snapshotManager = snapshotManager;
            this.javaLocationProvider = javaLocationProvider;
            this.helpPageOpener = helpPageOpener;
            this.analyticsEventManager = analyticsEventManager;
            this.nativePackagerManager = nativePackagerManager;
            this.messageDialogs = messageDialogs;
            this.protectedModulesUnlocker = protectedModulesUnlocker;
            this.progressDialog = progressDialog;
            this.errorHandler = errorHandler;
            this.modernWebModernWebServingBundler = modernWebModernWebServingBundler;
            this.modernWebClientSettingProvider = modernWebClientSettingProvider;
            this.backgroundExecutor = backgroundExecutor;
            this.fileSystem = fileSystem;
            this.optionProvider = optionProvider;
            logger = logManager.GetCurrentClassLogger();

            // Every service starts as Stopped, so the first Run cannot take the update path and
            // Stop returns true at once.
            RuntimeStatus = ServiceStatus.Stopped;
            NativePackagerStatus = ServiceStatus.Stopped;
            ModernWebBundlerServiceStatus = ServiceStatus.Stopped;
            AutoSubscribeLogLevel = LogLevel.Critical;

            // The run-optimization setting is read once, at construction. It decides whether
            // snapshots are taken, reset and used to allow in-place updates.
            snapshotManager.Enabled = modelerSettingsManager.Settings.EnableRunOptimizations;
            projectManager.ProjectOpened += OnProjectOpened;
            projectManager.ProjectClosed += OnProjectClosed;

            // When the runtime process ends for any reason, RuntimeLauncherOnProcessExited resets
            // the runtime state. OnServingPackagerStopped keeps NativePackagerStatus in step with
            // the packager.
            runtimeLauncher.ProcessExited += RuntimeLauncherOnProcessExited;
            nativePackagerManager.ServingPackagerStopped += OnServingPackagerStopped;
        }

        public ServiceStatus RuntimeStatus { get; private set; }

        public ServiceStatus NativePackagerStatus { get; private set; }
        
        public ServiceStatus ModernWebBundlerServiceStatus { get; private set; }

        /// <summary>
        /// Set from the launched client's password in RuntimeLaunched and cleared when the runtime
        /// process exits. DoLaunchRuntime passes it into the debug section of the runtime config.
        /// </summary>
        public SecureString AdminPassword { get; private set; }

        public event Action DeploymentFinished;
        public event Action DeploymentFailed;

        public event Action RuntimeLaunching;
        public event Action ReloadingModel;
        public event Action RuntimeStarted;
        public event Action<string> RuntimeStartFailed;
        public event Action RuntimeStopped;

        public event Action WebBundlerLaunching;
        public event Action WebBundlerStarted;
        public event Action WebBundlerStopped;
        public event Action WebBundlerFailed;

        public event Action NativePackagerLaunching;
        public event Action NativePackagerStarted;
        public event Action NativePackagerStopped;

        public IRuntimeController RuntimeController { get; }

        /// <summary>
        /// Example: with snapshots enabled, a Started runtime and changes the snapshot manager
        /// accepts, Run skips Stop, deploys with the update flag and calls FastStart. In every
        /// other case it calls Stop first. If the runtime does not end within the 5000 ms wait, Run
        /// returns without deploying or raising any event.
        /// </summary>
        public void Run(IProject project, IConfiguration configuration)
        {
            using (PerformanceLogger.Measure(500))
            {
                var updateRunningProject = CanUpdateRunningProject();
                if (!updateRunningProject)
                {
                    var stopped = Stop();
                    if (!stopped)
                    {
                        return;
                    }
                }

                // One identifier ties the start and completion analytics events, the runtime
                // start, the model reloads and the web-app-ready event of this run together.
                var deploymentId = new DeploymentIdentifier();
                analyticsEventManager.SendEvent(() =>
                    DeploymentStartAnalyticsEvent.ForLocal(deploymentId, updateRunningProject));

                var succeeded = deployer.DeployForRunning(project, configuration, updateRunningProject);
                if (!succeeded)
                {
                    analyticsEventManager.SendEvent(() =>
                        DeploymentCompletedAnalyticsEvent.ForFailure(ProjectRunMode.Local,
                            "Local deployment failed", deploymentId));
                    DeploymentFailed?.Invoke();
                    return;
                }
                analyticsEventManager.SendEvent(() =>
                    DeploymentCompletedAnalyticsEvent.ForSuccess(ProjectRunMode.Local, deploymentId));
                // The snapshot is taken only after a successful deployment, so the next
                // CanUpdateRunningProject compares the model against what was actually deployed.
                if (snapshotManager.Enabled)
                {
                    progressDialog.Do(true, true, info => snapshotManager.TakeSnapshot(info));
                }

                // Unlike most events of this class, DeploymentFinished and DeploymentFailed are
                // invoked directly on the calling thread, before any service is started.
                DeploymentFinished?.Invoke();
                if (updateRunningProject)
                {
                    FastStart(project, configuration, deploymentId);
                }
                else
                {
                    NormalStart(project, configuration, deploymentId);
                }
            }
        }


        /// <summary>
        /// Startup info is read inside the protected-modules unlocker's Do call, and then every
        /// service is launched with it.
        /// </summary>
        private void NormalStart(IProject project, IConfiguration configuration, DeploymentIdentifier deploymentId)
        {
            using (PerformanceLogger.Measure(500))
            {
                var startupInfo = protectedModulesUnlocker.Do(true,
                    () => startupInfoProvider.GetStartupInfo(project, configuration));

                LaunchAllServices(project, configuration, startupInfo, deploymentId);
            }
        }

        /// <summary>
        /// Also serves as the retry action after a port conflict, so a retry launches the bundler
        /// and the native packager again along with the runtime. The bundler is started before the
        /// runtime, and the packager starts only when ShouldStartServing is true.
        /// </summary>
        private void LaunchAllServices(IProject project, IConfiguration configuration, StartupInfo startupInfo,
            DeploymentIdentifier deploymentId)
        {
            if (modernWebClientSettingProvider.IsModernClientEnabled(project))
            {
                LaunchModernWebBundler(project, deploymentId);
            }

            // The Java executable is chosen by the project's configured Java version. On success,
            // RuntimeLaunched connects the controller and issues the start call.
            LaunchRuntime(project, configuration, startupInfo, deploymentId,
                javaLocationProvider.JavaExePath(project.Settings.RuntimeSettings.JavaVersion),
                client => RuntimeLaunched(client, project, startupInfo, deploymentId));

            if (nativePackagerManager.ShouldStartServing)
            {
                // The packager's success callback marks it Started. Failures go to
                // HandleNativePackagerException, which sets it back to Stopped.
                LaunchNativePackager(
                    () =>
                    {
                        NativePackagerStatus = ServiceStatus.Started;
                        RaiseNativePackagerStarted();
                    });
            }
        }

        /// <summary>
        /// Reloads the model in the running runtime under a progress dialog instead of restarting
        /// it. With the modern client enabled, the lambda returns without reloading or raising
        /// RuntimeStarted. In this class the bundler's Success status is the path that reloads the
        /// model in that case.
        /// </summary>
        private void FastStart(IProject project, IConfiguration configuration, DeploymentIdentifier deploymentId)
        {
            using (PerformanceLogger.Measure(500))
            {
                try
                {
                    ReloadingModel?.Invoke();
                    progressDialog.Do("Updating model...", () =>
                    {
                        if (modernWebClientSettingProvider.IsModernClientEnabled(project))
                        {
                            return;
                        }
                        RuntimeController.ReloadModel(deploymentId.ID, LogLevel.Critical);
                        RaiseRuntimeStarted(project, deploymentId);
                    });
                }
                catch (RALMETIXException)
                {
                    guiThreadExecutor.ExecuteAsync(() => ForceRestart(project, configuration));
                }
            }
        }

        /// <summary>
        /// Resetting the snapshots first discards the snapshot state before Run is called again.
        /// </summary>
        private void ForceRestart(IProject project, IConfiguration configuration)
        {
            if (snapshotManager.Enabled)
            {
                snapshotManager.Reset();
            }

            Run(project, configuration);
        }

        /// <summary>
        /// Returns false unless snapshots are enabled and the runtime has fully Started. Example: a
        /// runtime that is only Launched gives false, so Run stops it and does a normal start. A
        /// false result from the progress dialog, a failed change calculation or a refusal from the
        /// snapshot manager also gives false.
        /// </summary>
        private bool CanUpdateRunningProject()
        {
            using (PerformanceLogger.Measure(500))
            {
                if (!snapshotManager.Enabled || RuntimeStatus != ServiceStatus.Started)
                {
                    return false;
                }

                // Assigned inside the lambda, so it stays false if the dialog never runs the
                // calculation.
                var calculateSucceeded = false;
                if (!progressDialog.Do(true, true, info => calculateSucceeded = snapshotManager.CalculateChanges(info)))
                {
                    return false;
                }

                if (!calculateSucceeded)
                {
                    return false;
                }

                return snapshotManager.CanUpdateRunningProject();
            }
        }

        /// <summary>
        /// Clears the password, disconnects the controller, asks the bundler to stop and resets the
        /// snapshots, so a later Run does a full start against a fresh state.
        /// </summary>
        private void RuntimeLauncherOnProcessExited()
        {
            RuntimeStatus = ServiceStatus.Stopped;
            AdminPassword = null;

            RuntimeController.Disconnect();
            modernWebModernWebServingBundler.RequestStop();

            RaiseRuntimeStopped();
            ResetSnapshotManager();
        }

        /// <summary>
        /// Maps bundler statuses onto ModernWebBundlerServiceStatus: Start gives Starting and
        /// Success gives Started. Error and Exit act only while the status is not already Stopped,
        /// so a second terminal status after the first one is ignored.
        /// </summary>
        private void LaunchModernWebBundler(IProject project, DeploymentIdentifier deploymentId)
        {
            modernWebModernWebBundlerStatusSubscription?.Dispose();
            modernWebModernWebServingBundler.Start(project, false);
            
            modernWebModernWebBundlerStatusSubscription = modernWebModernWebServingBundler.Status.Subscribe(status =>
            {
                switch (status)
                {
                    case ModernWebBundlerStatus.Start:
                        ModernWebBundlerServiceStatus = ServiceStatus.Starting;
                        guiThreadExecutor.ExecuteAsync(() => WebBundlerLaunching?.Invoke());
                        break;
                    case ModernWebBundlerStatus.Success:
                        ModernWebBundlerServiceStatus = ServiceStatus.Started;
                        guiThreadExecutor.ExecuteAsync(() => WebBundlerStarted?.Invoke());

                        // The web-app-ready event needs both the runtime and the bundle. When the
                        // bundle finishes after the runtime has Started, it is sent here and the
                        // model is reloaded. When the runtime finishes second, RaiseRuntimeStarted
                        // sends it instead.
                        if (RuntimeStatus == ServiceStatus.Started)
                        {
                            analyticsEventManager.SendEvent(() => new WebAppReadyAnalyticsEvent(deploymentId));

                            RuntimeController.ReloadModel(deploymentId.ID, AutoSubscribeLogLevel);
                        }

                        break;
                    // The error dialog is shown directly from the status callback, without the GUI
                    // thread executor, and then the runtime is stopped with the same 5000 ms wait
                    // as Stop.
                    case ModernWebBundlerStatus.Error error:
                    {
                        if (ModernWebBundlerServiceStatus != ServiceStatus.Stopped)
                        {
                            ModernWebBundlerServiceStatus = ServiceStatus.Stopped;
                            guiThreadExecutor.ExecuteAsync(() => WebBundlerFailed?.Invoke());
                            messageDialogs.Error(error.ClientBundlerError.ShortMessage,
                                error.ClientBundlerError.Message);
                            StopLaunchedRuntime();
                        }

                        break;
                    }
                    case ModernWebBundlerStatus.Exit:
                    {
                        if (ModernWebBundlerServiceStatus != ServiceStatus.Stopped)
                        {
                            ModernWebBundlerServiceStatus = ServiceStatus.Stopped;
                            guiThreadExecutor.ExecuteAsync(() => WebBundlerStopped?.Invoke());
                            // RequestedToStop separates an exit asked for by Stop or by the
                            // process-exit handler from an unexpected exit. Only an unexpected
                            // exit is reported as a failed start and stops the runtime.
                            if (!modernWebModernWebServingBundler.RequestedToStop)
                            {
                                RaiseRuntimeStartFailed("Modern web client bundler has failed to bundle the project");
                                StopLaunchedRuntime();
                            }
                        }

                        break;
                    }
                }
            });
        }

        /// <summary>
        /// The status becomes Starting and the launching event is queued before the background work
        /// begins, so a Stop during the launch takes the force-quit path. A failure goes to
        /// HandleRuntimeException, with a relaunch of all services as the retry action.
        /// </summary>
        private void LaunchRuntime(IProject project, IConfiguration configuration, StartupInfo startupInfo,
            DeploymentIdentifier deploymentId, string javaExePath, Action<IM2EEClient> onSuccess)
        {
            using (PerformanceLogger.Measure(500))
            {
                RuntimeStatus = ServiceStatus.Starting;

                RaiseRuntimeLaunching();
                backgroundExecutor.Execute(() => DoLaunchRuntime(configuration, javaExePath, startupInfo, deploymentId),
                    onSuccess, exception =>
                    {
                        HandleRuntimeException(exception,
                            () => LaunchAllServices(project, configuration, startupInfo, deploymentId));
                    });
            }
        }

        
        /// <summary>
        /// When the ConfigBootFeature option is specified, the admin, container, database,
        /// parameter, debug and logging settings are written to runtime-config.json in the launch
        /// base directory, and that path is handed to the launcher. Otherwise configFile stays
        /// null.
        /// </summary>
        private IM2EEClient DoLaunchRuntime(IConfiguration config, string javaExePath,
            StartupInfo startupInfo, DeploymentIdentifier deploymentId)
        {
            using (PerformanceLogger.Measure(507))
            {
                var launchConfig = launchConfigFactory.CreateLaunchConfig(config, javaExePath);
                var logSubscriber = RuntimeController.CreateLogSubscriber();

                string configFile = null;
                if (optionProvider.Options.IsOptionSpecified<ConfigBootFeature>())
                {
                    var runtimeConfig = new RuntimeConfig();
                    runtimeConfig.SetAdminConfig(launchConfig.ServerPort, launchConfig.ServerPassword);
                    runtimeConfig.SetContainerConfig(config.RuntimePortNumber, config.RuntimePortOnlyLocal);
                    // The first database argument is true only for the Hsqldb database type.
                    runtimeConfig.SetDatabaseConfig(config.DatabaseType == DatabaseType.Hsqldb, startupInfo.DdlCommandsLogDirectory);
                    runtimeConfig.SetParameters(startupInfo.GetParameters());
                    runtimeConfig.SetAdminUser(startupInfo.AdminPassword);
                    // This is the password from the previously launched client, or null if no
                    // client has been launched since the last process exit.
                    runtimeConfig.SetDebugConfig(AdminPassword);
                    runtimeConfig.AddLogSubscriber(logSubscriber, AutoSubscribeLogLevel);
                    runtimeConfig.SetLogLevels(logSubscriber.Name, RuntimeController.GetLogLevels(), false);
                    configFile = runtimeConfig.Write(fileSystem, Path.Combine(launchConfig.BaseDir, "runtime-config.json"));
                }

                // The launch is wrapped in a profiling scope labelled RUNTIME_INITIALIZED with
                // this deployment's ID.
                return RuntimeProfilingAnalyticsScope.Execute(analyticsEventManager, "RUNTIME_INITIALIZED", deploymentId.ID, 
                    () => runtimeLauncher.LaunchRuntime(launchConfig, configFile));
            }
        }

        /// <summary>
        /// Sets Starting and raises the launching event before the background start, mirroring
        /// LaunchRuntime.
        /// </summary>
        private void LaunchNativePackager(Action onSuccess)
        {
            using (PerformanceLogger.Measure(500))
            {
                NativePackagerStatus = ServiceStatus.Starting;
                RaiseNativePackagerLaunching();
                backgroundExecutor.Execute(DoLaunchNativePackager, onSuccess, HandleNativePackagerException);
            }
        }

        private void ResetSnapshotManager()
        {
            if (snapshotManager.Enabled)
            {
                snapshotManager.Reset();
            }
        }

        /// <summary>
        /// Wait blocks the background task until StartServing's task completes, so the success
        /// callback fires only after serving has started.
        /// </summary>
        private void DoLaunchNativePackager()
        {
            using (PerformanceLogger.Measure(500))
            {
                nativePackagerManager.StartServing().Wait();
            }
        }

        /// <summary>
        /// Invokes NativePackagerStopped directly on the thread that raised the packager event, not
        /// through the GUI thread executor.
        /// </summary>
        private void OnServingPackagerStopped()
        {
            NativePackagerStatus = ServiceStatus.Stopped;
            NativePackagerStopped?.Invoke();
        }

        /// <summary>
        /// Every failure first resets the runtime to Stopped, resets the snapshots and stops the
        /// packager. The dialog shown then depends on the exception type, and a
        /// LaunchSequenceAbortedException shows nothing.
        /// </summary>
        private void HandleRuntimeException(Exception exception, Action retryLaunch)
        {
            LoggerUtil.DebugException(logger, "Exception occurred while running project locally", exception);
            RuntimeStatus = ServiceStatus.Stopped;
            RaiseRuntimeStopped();
            ResetSnapshotManager();
            nativePackagerManager.StopServing();

            if (exception is UnableToStartServerException unableToStartServer)
            {
                messageDialogs.Error("The server failed to start. See details for the server log.",
                    unableToStartServer.ServerLog);
            }
            else if (exception is PortInUseException portInUseException)
            {
                var errorMessage =
                    $"It appears that port {portInUseException.Port} is already in use. " +
                    "Please exit the application that uses that port, or change the port number for this application in the Server tab of the App Settings dialog.";

                // Only choosing Retry relaunches, and Retry is the default choice. Cancel leaves
                // every service stopped.
                if (messageDialogs.AskWarning(errorMessage, new List<LocalizableString> { "Retry", "Cancel" }, "Retry") == "Retry")
                {
                    retryLaunch();
                }
            }
            else if (exception is InvalidJdkException)
            {
                var invalidJdk = "Unable to start the server, because the installed JDK version is not compatible. Please install a compatible JDK version.\r\n" +
                   "\r\n" +
                   "See the 'System Requirements' page of the reference guide for more information about supported JDK versions.";

                // Only the OpenDocumentation choice opens the system-requirements help page.
                if (messageDialogs.AskWarning(invalidJdk, InvalidJdkDecision.OpenDocumentation) == InvalidJdkDecision.OpenDocumentation)
                {
                    helpPageOpener.OpenHelpPage("system-requirements");
                }
            }
            else if (exception is LaunchSequenceAbortedException)
            {
                // no error: silently swallow
            }
            else
            {
                messageDialogs.Error("An unknown error occurred while starting the server.", exception.ToString());
            }
        }

        /// <summary>
        /// Any packager start failure sets the status back to Stopped. The dialog carries the
        /// packager log when the exception supplies one, and the full exception text otherwise.
        /// </summary>
        private void HandleNativePackagerException(Exception exception)
        {
            NativePackagerStatus = ServiceStatus.Stopped;
            RaiseNativePackagerStopped();

            if (exception is UnableToStartNativePackagerException nativePackagerException)
            {
                messageDialogs.Error("The native packager failed to start. See details for the packager log.",
                    nativePackagerException.PackagerLog);
            }
            else
            {
                messageDialogs.Error("An unknown error occurred while starting the native packager.",
                    exception.ToString());
            }
        }

        /// <summary>
        /// The process is up at this point, so the status moves to Launched and the controller
        /// connects with the client. The start call then runs in the background and moves the
        /// status to Started only when it returns true.
        /// </summary>
        private void RuntimeLaunched(IM2EEClient client, IProject project, StartupInfo startupInfo,
            DeploymentIdentifier deploymentId)
        {
            using (PerformanceLogger.Measure(508))
            {
                RuntimeStatus = ServiceStatus.Launched;
                AdminPassword = client.Password;

                RuntimeController.Connect(client);
                backgroundExecutor.Execute(() => RuntimeController.Start(startupInfo, deploymentId.ID, AutoSubscribeLogLevel),
                    success =>
                    {
                        // On a false result or an exception, RuntimeStatus stays Launched, so a
                        // later Stop goes through the graceful-stop path.
                        if (!success)
                        {
                            nativePackagerManager.StopServing();
                            return;
                        }

                        RuntimeStatus = ServiceStatus.Started;
                        RaiseRuntimeStarted(project, deploymentId);
                    }, exception =>
                    {
                        LoggerUtil.DebugException(logger, "Failed to start the runtime by calling 'start'", exception);
                        nativePackagerManager.StopServing();
                        switch (exception)
                        {
                            // A StartupFailedException reports its reason through
                            // RuntimeStartFailed. Any other exception gets the generic error
                            // dialog.
                            case StartupFailedException startupFailed:
                                RaiseRuntimeStartFailed(startupFailed.GetReason());
                                return;
                            default:
                                messageDialogs.Error("An unknown error occurred while starting the server.",
                                    exception.ToString());
                                return;
                        }
                    });
            }
        }
        
        /// <summary>
        /// Each Raise helper skips queuing when there are no subscribers. It checks again when the
        /// queued action runs, because handlers may be removed in between.
        /// </summary>
        private void RaiseRuntimeLaunching()
        {
            if (RuntimeLaunching != null)
            {
                guiThreadExecutor.ExecuteAsync(() => RuntimeLaunching?.Invoke());
            }
        }

        /// <summary>
        /// The web-app-ready event is sent only when RuntimeStarted has subscribers, and only if
        /// the modern client is off or the bundler has already Started.
        /// </summary>
        private void RaiseRuntimeStarted(IProject project, DeploymentIdentifier deploymentId)
        {
            using (PerformanceLogger.Measure(500))
            {
                if (RuntimeStarted != null)
                {
                    guiThreadExecutor.ExecuteAsync(() => RuntimeStarted?.Invoke());

                    if (!modernWebClientSettingProvider.IsModernClientEnabled(project) ||
                        ModernWebBundlerServiceStatus == ServiceStatus.Started)
                    {
                        analyticsEventManager.SendEvent(() => new WebAppReadyAnalyticsEvent(deploymentId));
                    }
                }
            }
        }

        private void RaiseRuntimeStartFailed(string reason)
        {
            if (RuntimeStartFailed != null)
            {
                guiThreadExecutor.ExecuteAsync(() => RuntimeStartFailed?.Invoke(reason));
            }
        }

        private void RaiseRuntimeStopped()
        {
            if (RuntimeStopped != null)
            {
                guiThreadExecutor.ExecuteAsync(() => RuntimeStopped?.Invoke());
            }
        }

        private void RaiseNativePackagerLaunching()
        {
            if (NativePackagerLaunching != null)
            {
                guiThreadExecutor.ExecuteAsync(() => NativePackagerLaunching?.Invoke());
            }
        }

        private void RaiseNativePackagerStarted()
        {
            if (NativePackagerStarted != null)
            {
                guiThreadExecutor.ExecuteAsync(() => NativePackagerStarted?.Invoke());
            }
        }

        private void RaiseNativePackagerStopped()
        {
            if (NativePackagerStopped != null)
            {
                guiThreadExecutor.ExecuteAsync(() => NativePackagerStopped?.Invoke());
            }
        }

        private bool StopLaunchedRuntime()
        {
            // Asks the runtime to shut down through its client, then waits up to 5000 ms, as given
            // to EnsureStopped; the result tells the caller whether the process actually ended.
            RuntimeController.Stop();
            bool stopped = runtimeLauncher.EnsureStopped(5000);
            return stopped;
        }

        /// <summary>
        /// Stopped returns true at once. Starting force-quits the launcher, stops the other
        /// services and returns true without waiting. Launched and Started stop the other services
        /// first, then return the result of the graceful stop, which is false if the process has
        /// not ended within 5000 ms. Any other status throws.
        /// </summary>
        public bool Stop()
        {
            switch (RuntimeStatus)
            {
                case ServiceStatus.Stopped:
                    return true;

                case ServiceStatus.Starting:
                    runtimeLauncher.ForceQuit();
                    nativePackagerManager.StopServing();
                    modernWebModernWebServingBundler.RequestStop();
                    return true;

                case ServiceStatus.Launched:
                case ServiceStatus.Started:
                    nativePackagerManager.StopServing();
                    modernWebModernWebServingBundler.RequestStop();
                    return StopLaunchedRuntime();

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The snapshot manager tracks the open project only while snapshots are enabled.
        /// OnProjectClosed clears it again.
        /// </summary>
        private void OnProjectOpened(IProject project, bool isNew)
        {
            if (snapshotManager.Enabled)
            {
                snapshotManager.Project = project;
            }
        }

        private void OnProjectClosed(IProject closedProject, bool isModelerClosing)
        {
            if (snapshotManager.Enabled)
            {
                snapshotManager.Project = null;
            }
        }

        /// <summary>
        /// Runs the action under a progress dialog and passes any exception to the error handler
        /// instead of rethrowing it.
        /// </summary>
        private void StartAction(string statusText, Action action)
        {
            try
            {
                progressDialog.Do(statusText, action);
            }
            catch (Exception e)
            {
                errorHandler.Handle(e);
            }
        }

        /// <summary>
        /// The choices offered in the incompatible-JDK warning. Only OpenDocumentation leads to any
        /// action.
        /// </summary>
        private enum InvalidJdkDecision
        {
            [Description("Open system requirements page")] OpenDocumentation,
            [UsedImplicitly] OK
        }

    }
}
