/*
 * Drives the dock bar at the top of the main window: title, version text, app icon, project and
 * sign-in state, full-screen sizing, and the ordered collection of extra buttons. The constructor
 * stores the child view models, gathers buttons from every provider, and subscribes to project,
 * sign-in and full-screen events. Init must be called afterwards: it hooks the app icon event,
 * builds the version text and resets the UI. Project close calls the same reset, while project
 * open only updates the flags, the title and the exit-full-screen command.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Eto;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.UserProfile;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Deployment.Web;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Utility.Versioning;

namespace Zenranix.Modeler.Core.View.MainWindow
{
    [Service]
    public class MxDockViewModel : ViewModel, IMxDockViewModel
    {
        private readonly IMainWindowManager mainWindowManager;
        private readonly IProjectManager projectManager;
        private readonly IModelerVersionProvider modelerVersionProvider;
        private readonly IDevSettingsProvider devSettingsProvider;
        private readonly IAppDescriptionProvider appDescriptionProvider;
        private readonly IEnvironmentProvider environmentProvider;

        [UsedImplicitly]
        public ObservableCollection<MxDockButtonViewModel> ButtonViewModels { get; } = new ObservableCollection<MxDockButtonViewModel>();

        [UsedImplicitly]
        public string ViewAppText => "View App".I18n();
        [UsedImplicitly]
        public string StopText => "Stop".I18n();


        [UsedImplicitly]
        public Image AppIcon
        {
            get { return this.appIcon; }
            private set { this.SetField(ref this.appIcon, value); }
        }

        /// <summary>
        /// The dock is 32 high in full screen and 40 otherwise.
        /// </summary>
        [UsedImplicitly]
        public int Height => IsFullScreen ? 32 : 40;

        /// <summary>
        /// The top margin equals Height, so content placed with this margin starts just below the
        /// dock.
        /// </summary>
        [UsedImplicitly]
        public Padding Margin => new Padding(0, this.Height, 0, 0);

        [UsedImplicitly]
        public bool IsFullScreen
        {
            get { return this.isFullScreen; }

            set
            {
                // Height and Margin are computed from isFullScreen, so their change notifications
                // are raised here by hand, and only when SetField returns true.
                if (this.SetField(ref this.isFullScreen, value))
                {
                    this.OnPropertyChanged(nameof(Height));
                    this.OnPropertyChanged(nameof(Margin));
                }
            }
        }

        public string Title
        {
            get { return title; }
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
                // IsUserSignedOut is derived from this flag, so it is notified together with it.
                if (this.SetField(ref this.isUserSignedIn, value))
                    this.OnPropertyChanged(nameof(IsUserSignedOut));
            }
        }
        public bool IsUserSignedOut
        {
            get { return !this.IsUserSignedIn; }
        }
        [UsedImplicitly]

        public IUserProfileMenuButtonViewModel UserProfileMenuButtonViewModel { get; }
        [UsedImplicitly]
        public IViewAppViewModel ViewAppViewModel { get; }
        [UsedImplicitly]
        public IAppSwitcherMenuButtonViewModel AppSwitcherMenuButtonViewModel { get; }
        [UsedImplicitly]
        public IHistoryNavigationViewModel HistoryNavigationViewModel { get; }
        [UsedImplicitly]
        public IMxDockDeploymentViewModel DeploymentViewModel { get; }

        [UsedImplicitly]
        public ICommand ExitFullScreenCommand { get; private set; }

        public MxDockViewModel(
            IMainWindowManager mainWindowManager,
            IProjectManager projectManager,
            ISignInManager signInManager,
            IViewAppViewModel viewAppViewModel,
            IEnumerable<IMxDockButtonProvider> buttonProviders,
            IUserProfileMenuButtonViewModel userProfileMenuButtonViewModel,
            IAppSwitcherMenuButtonViewModel appSwitcherMenuButtonViewModel,
            IModernWebClientSettingProvider modernWebClientSettingProvider,
            IMxDockDeploymentViewModel mxDockDeploymentViewModel,
            IModelerVersionProvider modelerVersionProvider,
            IDevSettingsProvider devSettingsProvider,
            IAppDescriptionProvider appDescriptionProvider,
            IEnvironmentProvider environmentProvider,
            IMxDockCommandFactory mxDockCommandFactory,
            IHistoryNavigationViewModel historyNavigationViewModel
            )
        {
            this.mainWindowManager = mainWindowManager;
            this.projectManager = projectManager;
            this.modelerVersionProvider = modelerVersionProvider;
            this.devSettingsProvider = devSettingsProvider;
            this.appDescriptionProvider = appDescriptionProvider;
            this.environmentProvider = environmentProvider;

            this.ViewAppViewModel = viewAppViewModel;
            this.UserProfileMenuButtonViewModel = userProfileMenuButtonViewModel;
            this.AppSwitcherMenuButtonViewModel = appSwitcherMenuButtonViewModel;
            this.DeploymentViewModel = mxDockDeploymentViewModel;
            this.HistoryNavigationViewModel = historyNavigationViewModel;

            // Each provider yields pairs of a button and an order key. All pairs are flattened and
            // sorted by the key (Item2). OrderBy is stable, so equal keys keep provider
            // enumeration order.
            var buttons = buttonProviders.SelectMany(p => p.GetDockButtons())
                .OrderBy(x => x.Item2);
            this.ButtonViewModels.AddRange(buttons.Select(x => x.Item1));

            // These subscriptions use lambdas and are never removed, so they last as long as the
            // publishers hold them.
            this.projectManager.ProjectOpened += (_, _) => this.OnProjectOpened();
            this.projectManager.ProjectClosed += (_, _) => this.OnProjectClosed();
            signInManager.UserSignedIn += () => this.IsUserSignedIn = true;
            signInManager.UserSignedOut += () => this.IsUserSignedIn = false;
            mainWindowManager.FullScreenChanged += OnFullScreenChanged;

            // The command only sets the manager's flag. The dock's own IsFullScreen changes only
            // through the FullScreenChanged handler.
            ExitFullScreenCommand = mxDockCommandFactory.Create(() => this.mainWindowManager.IsFullScreen = false);
        }

        /// <summary>
        /// Each call adds another AppIconChanged handler, so Init is meant to run once.
        /// </summary>
        public void Init()
        {
            this.mainWindowManager.AppIconChanged += icon =>
            {
                this.AppIcon = icon;
            };
            this.InitializeVersion();
            this.ResetUI();
        }

        /// <summary>
        /// Shared by Init and project close. It resets deployment, disables View App, recomputes
        /// the title for the current project, and refreshes the exit command's enabled state.
        /// </summary>
        private void ResetUI()
        {
            this.DeploymentViewModel.ResetUI();
            this.ViewAppViewModel.IsEnabled = false;
            this.UpdateTitle();
            this.ExitFullScreenCommand.RaiseCanExecuteChanged();
        }

        private void OnProjectOpened()
        {
            this.IsProjectOpen = true;
            this.UpdateTitle();
            this.ExitFullScreenCommand.RaiseCanExecuteChanged();
        }

        private void OnProjectClosed()
        {
            this.IsProjectOpen = false;
            this.ResetUI();
        }

        private void OnFullScreenChanged()
        {
            IsFullScreen = mainWindowManager.IsFullScreen;
        }

        /// <summary>
        /// With no project, the fixed product title is used. Otherwise the caption comes from the
        /// app description read from the project's file path.
        /// </summary>
        private void UpdateTitle()
        {
            var project = this.projectManager.Project;
            this.Title = project == null
                ? "Zenranix Studio Pro"
                : this.appDescriptionProvider.GetOnDiskAppDescription(project.FilePath, null).Caption;
        }

        /// <summary>
        /// The display version (or "" if it is null) is the starting point. In dev mode with an
        /// impersonated version V, it is replaced by "&lt;real version with build&gt;
        /// [impersonating V] [dev mode]". Without impersonation, only " [dev mode]" is appended.
        /// </summary>
        private void InitializeVersion()
        {
            var version = this.modelerVersionProvider.GetDisplayVersion(true, false) ?? "";
            if (this.devSettingsProvider.IsDevModeEnabled)
            {
                var impersonatedVersion = this.devSettingsProvider.ImpersonatedVersion;
                if (impersonatedVersion.HasValue)
                    version = this.modelerVersionProvider.GetRealVersionWithBuildNumber() + " [impersonating " + impersonatedVersion.Value + "]";
                version += " [dev mode]";
            }

            // Any environment other than None appends its caption in upper case inside brackets,
            // after any dev-mode suffixes.
            if (this.environmentProvider.DtapEnvironment != DtapEnvironment.None)
            {
                version = $"{version} [{this.environmentProvider.DtapEnvironment.GetCaption().ToUpperInvariant()}]";
            }

            this.Version = version;
        }

        private Image appIcon;

        private string title;

        private string version;

        private bool isProjectOpen;

        private bool isUserSignedIn;

        private bool isFullScreen;
    }
}
