/*
 * Keeps the dock bar's state: title, version, sign-in, project-open, run and publish flags, plus
 * the Start, Stop, Publish and exit-full-screen commands. The constructor gathers provider
 * buttons, subscribes to project, sign-in, full-screen, local-runner and deployment events, and
 * creates the commands. Init, called from MainWindowViewModel.Init, copies the title and version
 * and resets the run state. The runner, project and deployment handlers update the flags and then
 * invalidate CommandManager, so the commands' enabled states are re-read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UserManagement;


namespace Zenranix.Modeler.Core.View.MainWindow
{
    [Service]
    public class MxDockViewModel : ViewModel, IMxDockViewModel
    {
        private readonly IMainWindowManager mainWindowManager;
        private readonly IDeploymentManager deploymentManager;
        private readonly IProjectManager projectManager;
        private readonly ILocalRunner localRunner;
        private readonly IAnalyticsEventManager analyticsEventManager;

        /// <summary>
        /// Filled once in the constructor; providers are not queried again.
        /// </summary>
        [UsedImplicitly]
        public ObservableCollection<MxDockButtonViewModel> ButtonViewModels { get; } = new ObservableCollection<MxDockButtonViewModel>();

        public MxDockViewModel(IMainWindowManager mainWindowManager, IDeploymentManager deploymentManager,
                               IProjectManager projectManager, ILocalRunner localRunner, IAnalyticsEventManager analyticsEventManager,
                               ISignInManager signInManager, IViewAppViewModel viewAppViewModel,
                               IEnumerable<IMxDockButtonProvider> buttonProviders, ISignInMenuViewModel signInMenuViewModel)
        {
            this.mainWindowManager = mainWindowManager;
            this.deploymentManager = deploymentManager;
            this.projectManager = projectManager;
            this.localRunner = localRunner;
            this.analyticsEventManager = analyticsEventManager;

            this.ViewAppViewModel = viewAppViewModel;
            this.SignInMenuViewModel = signInMenuViewModel;

            // Buttons from all providers are merged and sorted by Index. OrderBy is stable, so
            // equal indexes keep provider order. For example, indexes 2 and 0 from one provider
            // and 1 from another end up as 0, 1, 2.
            this.ButtonViewModels.AddRange(
                buttonProviders
                    .SelectMany(p => p.GetDockButtons())
                    .OrderBy(x => x.Index)
                    .Select(x => x.dockButtonViewModel));
            // These events drive IsProjectOpen, which gates StartCommand.
            projectManager.ProjectOpened += (p, b) => this.OnProjectOpened();
            projectManager.ProjectClosed += (p, b) => this.OnProjectClosed();

            signInManager.UserSignedIn += () => { this.IsUserSignedIn = true; };
            signInManager.UserSignedOut += () => { this.IsUserSignedIn = false; };

            // The subscriptions above only see later changes, so the current sign-in state is
            // copied once here.
            this.IsUserSignedIn = signInManager.IsUserSignedIn;

            this.mainWindowManager.FullScreenChanged += this.OnFullScreenChanged;
            // Launch, start, stop and native-packager events all recompute the run state from the
            // runner's status in UpdateUI; a failed start has its own handler.
            this.localRunner.RuntimeLaunching += this.UpdateUI;
            this.localRunner.RuntimeStarted += this.UpdateUI;
            this.localRunner.RuntimeStartFailed += this.OnRuntimeStartFailed;
            this.localRunner.RuntimeStopped += this.UpdateUI;
            this.localRunner.NativePackagerLaunching += this.UpdateUI;
            this.localRunner.NativePackagerStarted += this.UpdateUI;
            this.localRunner.NativePackagerStopped += this.UpdateUI;
            this.deploymentManager.RunModeChanged += this.OnRunModeChanged;
            this.deploymentManager.DeploymentFinished += this.OnDeploymentSucceeded;
            this.deploymentManager.DeploymentFailed += this.OnDeploymentFailed;
            this.deploymentManager.DeploymentAborted += this.OnDeploymentAborted;
            this.CreateCommands();
        }

        [UsedImplicitly]
        public bool IsFullScreen
        {
            get { return this.isFullScreen; }
            set { this.SetField(ref this.isFullScreen, value); }
        }

        public string Title
        {
            get { return this.title; }
            private set { this.SetField(ref this.title, value); }
        }

        [UsedImplicitly]
        public string Version
        {
            get { return this.version; }
            private set { this.SetField(ref this.version, value); }
        }

        [UsedImplicitly]
        public bool IsProjectOpen
        {
            get { return this.isProjectOpen; }
            private set { this.SetField(ref this.isProjectOpen, value); }
        }

        [UsedImplicitly]
        public bool IsUserSignedIn
        {
            get { return this.isUserSignedIn; }
            private set
            {
                // IsUserSignedOut is derived, so its change notice is raised only when SetField
                // reports that IsUserSignedIn actually changed.
                if (this.SetField(ref this.isUserSignedIn, value))
                {
                    this.OnPropertyChanged(nameof(this.IsUserSignedOut));
                }
            }
        }

        [UsedImplicitly]
        public bool IsStarting
        {
            get { return this.isStarting; }
            set { this.SetField(ref this.isStarting, value); }
        }

        [UsedImplicitly]
        public bool IsStarted
        {
            get { return this.isStarted; }
            set { this.SetField(ref this.isStarted, value); }
        }

        [UsedImplicitly]
        public bool IsPublishing
        {
            get { return this.isPublishing; }
            set { this.SetField(ref this.isPublishing, value); }
        }

        public bool IsUserSignedOut => !this.IsUserSignedIn;

        [UsedImplicitly]
        public ISignInMenuViewModel SignInMenuViewModel { get; }

        [UsedImplicitly]
        public IViewAppViewModel ViewAppViewModel { get; }

        [UsedImplicitly]
        public string StartButtonToolTip
        {
            get { return this.startButtonToolTip; }
            set { this.SetField(ref this.startButtonToolTip, value); }
        }

        [UsedImplicitly]
        public ICommand StartCommand { get; private set; }

        [UsedImplicitly]
        public ICommand StopCommand { get; private set; }

        [UsedImplicitly]
        public ICommand PublishCommand { get; private set; }

        [UsedImplicitly]
        public ICommand ExitFullScreenCommand { get; private set; }

        public void Init()
        {
            this.Title = this.mainWindowManager.Title;
            this.Version = this.mainWindowManager.Version;
            // Later title changes from the manager keep flowing into Title, which MainWindow binds
            // one way to its caption.
            this.mainWindowManager.TitleChanged += t => this.Title = t;
            this.SignInMenuViewModel.Init();

            // Starts from the idle run state, with View App disabled.
            this.ResetUI();
        }

        private void CreateCommands()
        {
            this.StartCommand = new MxDockCommand(
                () =>
                {
                    // The flags switch to starting before RunLocally so the button reflects the
                    // launch at once; UpdateUI then recomputes them from the runner's status.
                    this.IsStarting = true;
                    this.IsStarted = false;
                    this.StartButtonToolTip = null;
                    // Project is read without a null check. The can-execute predicate below
                    // requires IsProjectOpen, and that is what keeps this action from running with
                    // no project.
                    this.deploymentManager.RunLocally(this.projectManager.Project.Settings.ConfigurationSettings.ActiveConfiguration);
                    this.UpdateUI();
                },
                () => this.IsProjectOpen && !this.IsStarting && !this.IsPublishing);

            this.StopCommand = new MxDockCommand(
                () =>
                {
                    var result = this.localRunner.Stop();
                    // The stop result is passed into the analytics event through a factory
                    // delegate.
                    this.analyticsEventManager.SendEvent(() => new StopAppAnalyticsEvent(result));
                    this.ResetUI();
                },
                () => this.localRunner.RuntimeStatus != ServiceStatus.Stopped);

            this.PublishCommand = new MxDockCommand(
                () =>
                {
                    this.IsPublishing = true;
                    // IsPublishing stays true until a deployment finished, failed or aborted
                    // event, or a run-mode change away from sandbox, clears it.
                    this.deploymentManager.RunInSandbox();
                },
                () => this.deploymentManager.IsSandbox && !this.IsPublishing);

            // No predicate is given, so this command is always enabled.
            this.ExitFullScreenCommand = new MxDockCommand(() =>
            {
                this.mainWindowManager.IsFullScreen = false;
            });
        }

        private void ResetUI()
        {
            this.IsStarting = false;
            this.IsStarted = false;
            this.StartButtonToolTip = "Run Locally";

            this.ViewAppViewModel.IsViewAppEnabled = false;

            // Makes bound commands re-read their can-execute predicates after the flags change.
            CommandManager.InvalidateRequerySuggested();
        }

        private void UpdateUI()
        {
            // A starting or started runtime, or a starting native packager, shows the starting
            // state: the tooltip is cleared and View App is disabled.
            if (this.localRunner.RuntimeStatus == ServiceStatus.Starting ||
                this.localRunner.RuntimeStatus == ServiceStatus.Started ||
                this.localRunner.NativePackagerStatus == ServiceStatus.Starting)
            {
                this.IsStarting = true;
                this.IsStarted = false;
                this.StartButtonToolTip = null;
                this.ViewAppViewModel.IsViewAppEnabled = false;
            }
            else if (this.localRunner.RuntimeStatus == ServiceStatus.Started)
            {
                this.IsStarting = false;
                this.IsStarted = true;
                this.StartButtonToolTip = "Rerun locally";
                this.ViewAppViewModel.IsViewAppEnabled = true;
            }
            else
            {
                // Otherwise, for example with the runtime Stopped and the packager not Starting,
                // the idle state is shown with the Run locally tooltip.
                this.IsStarted = false;
                this.IsStarting = false;
                this.StartButtonToolTip = "Run locally";
                this.ViewAppViewModel.IsViewAppEnabled = false;
            }
            CommandManager.InvalidateRequerySuggested();
        }

        private void OnProjectOpened()
        {
            this.IsProjectOpen = true;
            CommandManager.InvalidateRequerySuggested();
        }

        private void OnProjectClosed()
        {
            this.IsProjectOpen = false;
            // Closing the project also resets the run state, so flags from a previous run do not
            // carry over.
            this.ResetUI();
        }

        private void OnRuntimeStartFailed(string reason)
        {
            // A failed start returns the dock to the idle state.
            this.IsStarted = false;
            this.IsStarting = false;
            this.StartButtonToolTip = "Run locally";
            this.ViewAppViewModel.IsViewAppEnabled = false;
            CommandManager.InvalidateRequerySuggested();
        }

        private void OnRunModeChanged(ProjectRunMode projectRunMode)
        {
            // Leaving sandbox mode ends publishing as far as the dock is concerned; entering
            // sandbox leaves IsPublishing unchanged.
            if (projectRunMode != ProjectRunMode.Sandbox)
            {
                this.IsPublishing = false;
            }
            CommandManager.InvalidateRequerySuggested();
        }

        private void OnDeploymentSucceeded()
        {
            this.IsPublishing = false;
            // Only a finished deployment enables View App; failure and abort disable it.
            this.ViewAppViewModel.IsViewAppEnabled = true;
            CommandManager.InvalidateRequerySuggested();
        }

        private void OnDeploymentFailed()
        {
            this.IsPublishing = false;
            this.ViewAppViewModel.IsViewAppEnabled = false;
            CommandManager.InvalidateRequerySuggested();
        }

        private void OnDeploymentAborted()
        {
            this.IsPublishing = false;
            this.ViewAppViewModel.IsViewAppEnabled = false;
            CommandManager.InvalidateRequerySuggested();
        }
        
        private void OnFullScreenChanged()
        {
            // Copies the manager's flag into the bindable IsFullScreen.
            this.IsFullScreen = this.mainWindowManager.IsFullScreen;
        }

        private string title;
        private string version;
        private bool isProjectOpen;
        private bool isStarting;
        private bool isStarted;
        private bool isPublishing;
        private bool isUserSignedIn;
        private string startButtonToolTip;
        private bool isFullScreen;
    }
}
