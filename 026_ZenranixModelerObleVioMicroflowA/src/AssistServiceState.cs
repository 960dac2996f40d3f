/*
 * Tracks the recommendation service's status for one microflow and decides when suggestions are
 * refreshed. AssistService reports when a call starts, completes or fails. A failure starts the
 * pinger, and a successful ping moves the status to ApiReachable and triggers a refresh; sign-out
 * and sign-in set the status directly. Refreshes asked for by context changes, editor activation
 * or these events run only while this microflow is the active editor and the status is reachable,
 * busy or idle. A hidden microflow is marked dirty instead and refreshed when it is shown.
 * Internal statuses are reduced to Busy, Idle and Offline for the public event, which is raised on
 * the GUI thread.
 */
using System;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.UserManagement;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    internal class AssistServiceState : IAssistServiceState
    {
        private AssistServiceInternalStatus assistServiceStatus;
        private readonly IAssistService assistService;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly ISignInManager signInManager;
        private readonly IMicroflowContextChangeDetector microflowContextChangeDetector;
        private readonly ITabbedEditorManager tabbedEditorManager;
        private readonly IMarsApiPinger marsApiPinger;
        private bool isMicroflowVisible = false;
        /// <summary>
        /// True at start, so the first time the microflow becomes visible a refresh is tried.
        /// </summary>
        private bool isDirty = true;

        public AssistServiceState(IAssistService assistService,
            IMarsApiPingerFactory marsApiPingerFactory,
            IGuiThreadExecutor guiThreadExecutor,
            ISignInManager signInManager,
            IMicroflowContextChangeDetector microflowContextChangeDetector, 
            ITabbedEditorManager tabbedEditorManager)
        {
            this.assistService = assistService;
            this.guiThreadExecutor = guiThreadExecutor;
            this.signInManager = signInManager;
            this.microflowContextChangeDetector = microflowContextChangeDetector;
            this.tabbedEditorManager = tabbedEditorManager;

            marsApiPinger = marsApiPingerFactory.Create(this);

            signInManager.UserSignedIn += SignInManager_UserSignedIn;
            signInManager.UserSignedOut += SignInManager_UserSignedOut;

            microflowContextChangeDetector.MicroflowContextChanged += MicroflowContextChangeDetector_MicroflowContextChanged;
            tabbedEditorManager.ActiveEditorChanged += TabbedEditorManager_OnActiveEditorChanged;
            // Takes the initial visibility from the current active editor, compared by reference
            // with this microflow.
            isMicroflowVisible = ReferenceEquals(tabbedEditorManager.ActiveEditor?.Document, GetThisMicroflow());
        }

        private void TabbedEditorManager_OnActiveEditorChanged(Common.ITabbedEditor editor)
        {
            if (ReferenceEquals(editor?.Document, GetThisMicroflow()))
            {
                OnMicroflowVisible();
                return;
            }
            OnMicroflowNotVisible();
        }


        private Microflows.IMicroflowBase GetThisMicroflow()
        {
            return assistService.Microflow;
        }

        public event Action<AssistServiceStatus> AssistServiceStateUpdated;

        public void MarsApiCallInitiated()
        {
            // Only Idle moves to Busy; from other states, such as ApiReachable after a ping, no
            // Busy event is raised.
            if (assistServiceStatus == AssistServiceInternalStatus.Idle)
            {
                UpdateStatus(AssistServiceInternalStatus.Busy);
            }
        }

        public void MarsApiCallCompleted()
        {
            // A completed call moves Busy, ApiReachable or AuthenticationFailure to Idle. It is
            // ignored while Pinging or in ApiCallFailure.
            if (assistServiceStatus == AssistServiceInternalStatus.Busy ||
                assistServiceStatus == AssistServiceInternalStatus.ApiReachable ||
                assistServiceStatus == AssistServiceInternalStatus.AuthenticationFailure)
            {
                UpdateStatus(AssistServiceInternalStatus.Idle);
            }
        }

        public void PingSucceeded()
        {
            // A ping result is ignored unless the status is still Pinging, for example after a
            // sign-in has already changed it.
            if (assistServiceStatus == AssistServiceInternalStatus.Pinging)
            {
                UpdateStatus(AssistServiceInternalStatus.ApiReachable);
                // This refresh is queued on the GUI thread and still goes through the visibility
                // check; the reachability check now passes because the status is ApiReachable.
                guiThreadExecutor.Execute(() => { UpdateSuggestions(); });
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

        public void OnMicroflowVisible()
        {
            isMicroflowVisible = true;
            // Refreshes only if a change was missed while the microflow was hidden.
            if (isDirty)
            {
                UpdateSuggestions();
            }
        }

        public void OnMicroflowNotVisible()
        {
            isMicroflowVisible = false;
        }

        private void MicroflowContextChangeDetector_MicroflowContextChanged()
        {
            UpdateSuggestions();
        }

        private void UpdateSuggestions()
        {
            if (!isMicroflowVisible)
            {
                // Remembered so that OnMicroflowVisible refreshes later.
                isDirty = true;
                return;
            }

            // When offline the request is dropped without setting isDirty; the ping-success or
            // sign-in path refreshes once the service is reachable.
            if (!IsMarsApiReachable())
            {
                return;
            }

            DoUpdateSuggestions();
        }

        private void DoUpdateSuggestions()
        {
            guiThreadExecutor.Execute(() =>
            {
                // Cleared when the queued action runs on the GUI thread. The task returned by
                // UpdateSuggestions is not awaited.
                isDirty = false;
                assistService.UpdateSuggestions();
            });
        }

        private bool IsMarsApiReachable()
        {
            return assistServiceStatus == AssistServiceInternalStatus.ApiReachable
                   || assistServiceStatus == AssistServiceInternalStatus.Busy
                   || assistServiceStatus == AssistServiceInternalStatus.Idle;
        }

        private void SignInManager_UserSignedOut()
        {
            // AuthenticationFailure counts as Offline, so coming from Busy or Idle this raises
            // Offline and AssistService clears its cache.
            UpdateStatus(AssistServiceInternalStatus.AuthenticationFailure);
            marsApiPinger.StopPinging();
        }

        private void SignInManager_UserSignedIn()
        {
            // Sign-in sets ApiReachable directly, without waiting for a ping.
            UpdateStatus(AssistServiceInternalStatus.ApiReachable);
            marsApiPinger.StopPinging();
            guiThreadExecutor.Execute(() =>
            {
                UpdateSuggestions();
            });
        }

        private void UpdateStatus(AssistServiceInternalStatus status)
        {
            var oldStatus = assistServiceStatus;
            assistServiceStatus = status;

            // Offline is raised only on the transition into an offline status. ApiCallFailure
            // followed by Pinging raises nothing.
            if (TranslateStatus(oldStatus) != AssistServiceStatus.Offline
                && TranslateStatus(status) == AssistServiceStatus.Offline)
            {
                OnAssistServiceStateUpdated(AssistServiceStatus.Offline);
            }

            // Idle and Busy are raised every time they are set, even when the status was already
            // the same.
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
            guiThreadExecutor.Execute(() => { AssistServiceStateUpdated?.Invoke(status); });
        }

        /// <summary>
        /// Every status other than Busy and Idle maps to Offline, including ApiReachable and
        /// Pinging.
        /// </summary>
        private AssistServiceStatus TranslateStatus(AssistServiceInternalStatus status)
        {
            if (status == AssistServiceInternalStatus.Busy)
            {
                return AssistServiceStatus.Busy;
            }

            if (status == AssistServiceInternalStatus.Idle)
            {
                return AssistServiceStatus.Idle;
            }

            return AssistServiceStatus.Offline;
        }

        /// <summary>
        /// Detaches from the sign-in manager, change detector and editor manager, so this object
        /// stops receiving their events.
        /// </summary>
        public void Dispose()
        {
            signInManager.UserSignedOut -= SignInManager_UserSignedOut;
            signInManager.UserSignedIn -= SignInManager_UserSignedIn;
            microflowContextChangeDetector.MicroflowContextChanged -= MicroflowContextChangeDetector_MicroflowContextChanged;
            tabbedEditorManager.ActiveEditorChanged -= TabbedEditorManager_OnActiveEditorChanged;
            marsApiPinger.Dispose();
        }
    }
}
