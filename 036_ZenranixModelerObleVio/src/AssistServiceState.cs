/*
 * Tracks whether the Mars API can be used, as a detailed internal status, and publishes a reduced
 * three-value status on the GUI thread. API calls move Idle to Busy and back; a failed call moves
 * to ApiCallFailure and starts the pinger, which reports PingingStarted and, on success from
 * Pinging, ApiReachable plus a refresh. Sign-in sets ApiReachable, stops pinging and refreshes;
 * sign-out sets AuthenticationFailure and stops pinging. Microflow context changes trigger a
 * refresh only while the status counts as reachable. Dispose removes the event subscriptions and
 * disposes the pinger.
 */
using System;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio
{
    internal class AssistServiceState: IAssistServiceState, IDisposable
    {
        /// <summary>
        /// Starts at the enum's default value and changes only through UpdateStatus.
        /// </summary>
        private AssistServiceInternalStatus assistServiceStatus;
        private readonly IAssistService assistService;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly ISignInManager signInManager;
        private readonly IMicroflowContextChangeDetector microflowContextChangeDetector;
        private readonly IMarsApiPinger marsApiPinger;

        public AssistServiceState(IAssistService assistService, IMarsApiPingerFactory marsApiPingerFactory, IGuiThreadExecutor guiThreadExecutor, ISignInManager signInManager, IMicroflowContextChangeDetector microflowContextChangeDetector)
        {
            this.assistService = assistService;
            this.guiThreadExecutor = guiThreadExecutor;
            this.signInManager = signInManager;
            this.microflowContextChangeDetector = microflowContextChangeDetector;
            // The pinger is built with a reference to this state object and is owned and disposed
            // here.
            marsApiPinger = marsApiPingerFactory.Create(this);
            signInManager.UserSignedIn += SignInManager_UserSignedIn;
            signInManager.UserSignedOut += SignInManager_UserSignedOut;
            microflowContextChangeDetector.MicroflowContextChanged += MicroflowContextChangeDetector_MicroflowContextChanged;
        }

        public event Action<AssistServiceStatus> AssistServiceStateUpdated;

        public void MarsApiCallInitiated()
        {
            // Only Idle moves to Busy; a call started while Pinging or after a failure leaves the
            // status and its events unchanged.
            if (assistServiceStatus == AssistServiceInternalStatus.Idle)
            {
                UpdateStatus(AssistServiceInternalStatus.Busy);
            }
        }

        public void MarsApiCallCompleted()
        {
            // A completed call proves the API works, so ApiReachable and AuthenticationFailure
            // also settle to Idle; after sign-in sets ApiReachable, the refresh it starts ends
            // here with an Idle event.
            if (assistServiceStatus == AssistServiceInternalStatus.Busy || assistServiceStatus == AssistServiceInternalStatus.ApiReachable || assistServiceStatus == AssistServiceInternalStatus.AuthenticationFailure)
            {
                UpdateStatus(AssistServiceInternalStatus.Idle);
            }
        }

        public void PingSucceeded()
        {
            // Pings arriving in any other state, for example after sign-in or sign-out stopped the
            // pinger, are ignored.
            if (assistServiceStatus == AssistServiceInternalStatus.Pinging)
            {
                UpdateStatus(AssistServiceInternalStatus.ApiReachable);
                // The refresh is scheduled on the GUI thread; its completion later moves
                // ApiReachable to Idle.
                guiThreadExecutor.Execute(() => assistService.UpdateSuggestions());
            }
        }

        public void MarsApiCallFailed()
        {
            // A failure while ApiReachable leaves the status unchanged and starts no pinger.
            if (assistServiceStatus != AssistServiceInternalStatus.ApiReachable)
            {
                UpdateStatus(AssistServiceInternalStatus.ApiCallFailure);
                marsApiPinger.StartPinging();
            }
        }

        public void PingingStarted()
        {
            UpdateStatus(AssistServiceInternalStatus.Pinging);
        }

        private void MicroflowContextChangeDetector_MicroflowContextChanged()
        {
            // Reachable means ApiReachable, Busy or Idle; while offline, context changes are
            // ignored and recovery through ping or sign-in triggers the refresh.
            if (IsMarsApiReachable())
            {
                guiThreadExecutor.Execute(() => assistService.UpdateSuggestions());
            }
        }

        private bool IsMarsApiReachable()
        {
            return assistServiceStatus == AssistServiceInternalStatus.ApiReachable ||
                   assistServiceStatus == AssistServiceInternalStatus.Busy ||
                   assistServiceStatus == AssistServiceInternalStatus.Idle;
        }

        private void SignInManager_UserSignedOut()
        {
            UpdateStatus(AssistServiceInternalStatus.AuthenticationFailure);
            marsApiPinger.StopPinging();
        }

        private void SignInManager_UserSignedIn()
        {
            UpdateStatus(AssistServiceInternalStatus.ApiReachable);
            marsApiPinger.StopPinging();
            guiThreadExecutor.Execute(() => assistService.UpdateSuggestions());
        }

        private void UpdateStatus(AssistServiceInternalStatus status)
        {
            var oldStatus = assistServiceStatus;
            assistServiceStatus = status;

            // Offline is raised only on entering offline from Busy or Idle; Busy to ApiCallFailure
            // raises it, while ApiCallFailure to Pinging raises nothing because both map to
            // Offline.
            if (TranslateStatus(oldStatus) != AssistServiceStatus.Offline && TranslateStatus(status) == AssistServiceStatus.Offline)
            {
                OnAssistServiceStateUpdated(AssistServiceStatus.Offline);
            }

            // Idle and Busy are raised on every entry, including a repeated move from Idle to
            // Idle.
            if (status == AssistServiceInternalStatus.Idle)
            {
                OnAssistServiceStateUpdated(AssistServiceStatus.Idle);
            }

            if (status == AssistServiceInternalStatus.Busy)
            {
                OnAssistServiceStateUpdated(AssistServiceStatus.Busy);
            }
        }

        private void OnAssistServiceStateUpdated(AssistServiceStatus status)
        {
            // Subscribers always run on the GUI thread, whichever thread changed the status.
            guiThreadExecutor.Execute(() => AssistServiceStateUpdated?.Invoke(status));
        }

        private AssistServiceStatus TranslateStatus(AssistServiceInternalStatus status)
        {
            if (status == AssistServiceInternalStatus.Busy) return AssistServiceStatus.Busy;
            if (status == AssistServiceInternalStatus.Idle) return AssistServiceStatus.Idle;
            // Every other internal status, including ApiReachable and Pinging, is reported as
            // Offline.
            return AssistServiceStatus.Offline;
        }

        public void Dispose()
        {
            signInManager.UserSignedOut -= SignInManager_UserSignedOut;
            signInManager.UserSignedIn -= SignInManager_UserSignedIn;
            microflowContextChangeDetector.MicroflowContextChanged -= MicroflowContextChangeDetector_MicroflowContextChanged;
            marsApiPinger.Dispose();
        }
    }
}
