/*
 * Tracks whether assist is on, off or off until the next launch, keeps that status in step with
 * the saved modeler settings, and raises StatusChanging and StatusChanged around each change.
 * CurrentStatus reports Off while no user is signed in, whatever the stored status is. Settings
 * are written only while a user is signed in, so a status chosen while signed out stays in the
 * field until sign-in.
 */
using System;
using System.Threading;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Timer = System.Threading.Timer;

namespace Zenranix.Modeler.ObleVio.LogicBot.AssistSwitch
{
    [Service]
    public class AssistSwitch : IAssistSwitch
    {
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly ISignInManager signInManager;

        private SwitchStatus status;
        /// <summary>
        /// Set on sign-in and sign-out so their events can be told apart from direct changes; a
        /// change through the setter clears it after raising its events.
        /// </summary>
        private bool stateChangedByUserState;

        public event EventHandler<SwitchStatusChangedEventArgs> StatusChanged;
        public event EventHandler<SwitchStatusChangedEventArgs> StatusChanging;

        public AssistSwitch(IModelerSettingsManager modelerSettingsManager, ISignInManager signInManager)
        {
            this.modelerSettingsManager = modelerSettingsManager;
            this.signInManager = signInManager;

            InitializeStatus();

            modelerSettingsManager.SettingsSaved += OnModelerSettingsManagerSettingsSaved;

            signInManager.UserSignedOut += OnUserSignedOut;
            signInManager.UserSignedIn += OnUserSignedIn;
        }

        private void InitializeStatus()
        {
            // An off-until-next-launch setting found at startup becomes On and is saved back, so
            // that mode lasts for one launch.
            if (modelerSettingsManager.Settings.DisableZenranixAssistUntilNextLaunch)
            {
                status = SwitchStatus.On;
                UpdateSettings();
            }
            else
                status = modelerSettingsManager.Settings.EnableZenranixAssist ? SwitchStatus.On : SwitchStatus.Off;
        }

        public SwitchStatus CurrentStatus
        {
            get => (signInManager.IsUserSignedIn ? status : SwitchStatus.Off);
            set
            {
                // Compared against the sign-in-aware value: while signed out, assigning Off does
                // nothing, but assigning On stores it.
                if (CurrentStatus != value)
                {
                    // StatusChanging carries the new value before the field changes; StatusChanged
                    // follows the settings update and reports CurrentStatus.
                    RaiseStatusChanging(value);

                    status = value;
                    UpdateSettings();
                    RaiseStatusChanged();

                    stateChangedByUserState = false;
                }
            }
        }

        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            if (IsDisposed)
                return;

            modelerSettingsManager.SettingsSaved -= OnModelerSettingsManagerSettingsSaved;
            IsDisposed = true;
        }

        private void OnModelerSettingsManagerSettingsSaved()
        {
            // Enable off with the until-next-launch flag on gives OffUntilNextLaunch; otherwise
            // the enable flag alone picks On or Off.
            CurrentStatus = !modelerSettingsManager.Settings.EnableZenranixAssist && modelerSettingsManager.Settings.DisableZenranixAssistUntilNextLaunch 
                ? SwitchStatus.OffUntilNextLaunch : modelerSettingsManager.Settings.EnableZenranixAssist 
                    ? SwitchStatus.On 
                    : SwitchStatus.Off;
        }

        private void OnUserSignedOut()
        {
            stateChangedByUserState = true;
            // Changing reports the stored status, not the Off that CurrentStatus may report after
            // sign-out.
            RaiseStatusChanging(status);
            RaiseStatusChanged();
        }
        private void OnUserSignedIn()
        {
            stateChangedByUserState = true;
            RaiseStatusChanging(status);
            // Saves a status chosen while signed out, provided the sign-in manager already reports
            // a signed-in user.
            UpdateSettings();
            RaiseStatusChanged();
        }

        private void RaiseStatusChanged() => StatusChanged?.Invoke(this, new SwitchStatusChangedEventArgs(CurrentStatus, stateChangedByUserState));
        private void RaiseStatusChanging(SwitchStatus newStatus) => StatusChanging?.Invoke(this, new SwitchStatusChangedEventArgs(newStatus, stateChangedByUserState));

        private void UpdateSettings()
        {
            if (!signInManager.IsUserSignedIn)
                return;
            
            var enableAssist = status == SwitchStatus.On;
            var disableAssistUntilNextLaunch = status == SwitchStatus.OffUntilNextLaunch;

            // Pending clears both flags, as Off does; the save is skipped when both flags already
            // hold these values.
            if (modelerSettingsManager.Settings.EnableZenranixAssist == enableAssist && modelerSettingsManager.Settings.DisableZenranixAssistUntilNextLaunch == disableAssistUntilNextLaunch)
                return;

            modelerSettingsManager.Settings.EnableZenranixAssist = enableAssist;
            modelerSettingsManager.Settings.DisableZenranixAssistUntilNextLaunch = disableAssistUntilNextLaunch;
            modelerSettingsManager.SaveSettings();
        }
    }
}
