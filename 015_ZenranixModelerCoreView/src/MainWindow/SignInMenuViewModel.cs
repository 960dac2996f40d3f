using System.Windows.Input;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Core.View.CrossPlatform.Dashboard;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.MainWindow
{
    /// <summary>
    /// Builds the account menu: its header shows the signed-in user's name, or is empty when no
    /// user is signed in or no name is available.
    /// </summary>
    [Service]
    public class SignInMenuViewModel : ViewModel, ISignInMenuViewModel
    {
        private readonly ISignInManager signInManager;
        private readonly IUrlOpener urlOpener;
        private readonly IDashboardManager dashboardManager;
        private readonly IAnalyticsEventManager analyticsEventManager;

        private string signInMenuText = string.Empty;

        public SignInMenuViewModel(
            ISignInManager _signInManager,
            IUrlOpener _urlOpener,
            IDashboardManager _dashboardManager,
            IAnalyticsEventManager _analyticsEventManager,
            UserManagement.Views.ISignInUI _signInUI)
        {
            // The sign-in UI is made with the sign-in command: it answers the sign-in manager's SignInRequested (which SignIn
            // raises when no stored token signs the user in) with the sign-in window.
            urlOpener = _urlOpener;
            dashboardManager = _dashboardManager;
            signInManager = _signInManager;
            analyticsEventManager = _analyticsEventManager;
            // One handler serves both events because the header is recomputed from the manager's
            // current state rather than from event data.
            signInManager.UserSignedIn += SetSignInMenuHeader;
            signInManager.UserSignedOut += SetSignInMenuHeader;

            CreateCommands();
        }

        public void Init()
        {
            // The constructor only subscribes, so the header stays empty until Init is called or a
            // sign-in or sign-out event fires.
            SetSignInMenuHeader();
        }

        public string SignInMenuHeader
        {
            get => signInMenuText;
            private set
            {
                // SetField notifies for the header; when it reports a change, the tooltip, which
                // shares the backing field, is notified too.
                if (SetField(ref signInMenuText, value))
                {
                    OnPropertyChanged(nameof(this.SignInMenuTooltip));
                }
            }
        }

        /// <summary>
        /// The tooltip reads the same backing field as the header, so its change notification is
        /// raised from the header's setter.
        /// </summary>
        public string SignInMenuTooltip => signInMenuText;

        private void SetSignInMenuHeader()
        {
            // The name is checked with HasValue before reading Value, so a signed-in user without
            // a stored name gets an empty header.
            if (signInManager.IsUserSignedIn && signInManager.RetrieveUserName().HasValue)
            {
                SignInMenuHeader = signInManager.RetrieveUserName().Value;
            }
            else
            {
                SignInMenuHeader = string.Empty;
            }
        }

        #region ICommands

        public ICommand SignInCommand { get; private set; }
        public ICommand SignOutCommand { get; private set; }
        public ICommand MyAppsCommand { get; private set; }
        public ICommand DeveloperPortalCommand { get; private set; }
        public ICommand MyProfileCommand { get; private set; }

        private void CreateCommands()
        {
            SignInCommand = new MxDockCommand(() => signInManager.SignIn());
            SignOutCommand = new MxDockCommand(() =>
            {
                // The analytics event is sent before signing out, while the session is still
                // active.
                analyticsEventManager.SendEvent(() => new SignOutAnalyticsEvent());
                signInManager.SignOut();
            });
            MyAppsCommand = new MxDockCommand(() =>
            {
                // The dashboard is created lazily on first use, so ShowMyApps always runs against
                // an initialised control.
                if (dashboardManager.DashboardControl == null)
                {
                    dashboardManager.Init();
                }

                dashboardManager.ShowMyApps();
            });
            DeveloperPortalCommand = new MxDockCommand(() => { urlOpener.OpenDeveloperPortal(); });
            MyProfileCommand = new MxDockCommand(() => { urlOpener.OpenProfile(); });
        }

        #endregion
    }
}
