/*
 * Supplies the Advanced tab of the preferences dialog, covering render mode, proxy, usage data,
 * XPath editor, feedback survey and antivirus notifications. Init snapshots the settings into
 * private fields and sub-parts, CollectControls binds controls to those fields, and UpdateSettings
 * writes them back, so Init must run before the other two. Some group boxes appear only when their
 * conditions hold; when one is hidden, its field keeps the value loaded in Init, so writing it
 * back leaves the stored setting unchanged. The XPath option is the exception: it reads and writes
 * the live settings object directly.
 */
using System;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Security;
using Zenranix.Modeler.Core.View.Analytics;

namespace Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders
{
    [Service]
    public class AdvancedSettingsProvider : Interface.IModelerSettingsFormTabPageProvider
    {
        private readonly Workspace.IEnforceSoftwareRenderModeSetting enforceSoftwareRenderModeSetting;
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IMarketRestrictions marketRestrictions;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IDataProtector dataProtector;
        private ProxySettingsFormPart proxySettingFormPart;
        private bool sendAnalyticsEvents;
        private bool showFeedbackSurveyPeriodically;
        private bool showAntivirusExclusionSuggestions;

        /// <summary>
        /// PreferencesForm sorts providers by this key, and lower weights are placed earlier.
        /// </summary>
        public float Weight => 60;

        public AdvancedSettingsProvider( IAnalyticsEventManager analyticsEventManager, IMarketRestrictions marketRestrictions,
            IModelerSettingsManager modelerSettingsManager, IDataProtector dataProtector,  Workspace.IEnforceSoftwareRenderModeSetting enforceSoftwareRenderModeSetting)
        {
            this.analyticsEventManager = analyticsEventManager;
            this.marketRestrictions = marketRestrictions;
            this.modelerSettingsManager = modelerSettingsManager;
            this.dataProtector = dataProtector;
            this.enforceSoftwareRenderModeSetting = enforceSoftwareRenderModeSetting;
        }

        /// <summary>
        /// Recreates the proxy part and reloads every staged value, discarding whatever an earlier
        /// dialog left in these fields.
        /// </summary>
        public void Init(ModelerSettings settings)
        {
            proxySettingFormPart = new ProxySettingsFormPart(settings);
            sendAnalyticsEvents = settings.SendAnalyticsEvents;
            enforceSoftwareRenderModeSetting.Init(settings);
            showFeedbackSurveyPeriodically = settings.ShowFeedbackSurveyPeriodically;
            showAntivirusExclusionSuggestions = settings.ShowAntivirusExclusionSuggestions;
        }

        /// <summary>
        /// The sub-parts and groups appear on the page in the order of these calls.
        /// </summary>
        public void CollectControls(TabControlSpec tabGroup)
        {
            TabPageSpec grp = tabGroup.FindOrCreateTabPage("Advanced");
            enforceSoftwareRenderModeSetting.CollectControls(grp);
            proxySettingFormPart.CollectControls(grp);
            CollectAnalyticsProperties(grp);
            CollectXPathEditorControls(grp);
            CollectFeedbackSurveyControls(grp);
            CollectAntivirusExclusionsControls(grp);
        }

        private void CollectAnalyticsProperties(IGroup form)
        {
            // When market restrictions disable analytics, no control is shown and
            // sendAnalyticsEvents keeps its loaded value. UpdateAnalyticsEventsSettings then finds
            // no change and sends no event.
            if (marketRestrictions.DPAAnalyticsDisabled)
            {
                return;
            }

            GroupBoxSpec group = form.FindOrCreateGroupBox("Usage data");
            group.AddLabel("Send Studio Pro usage data to Zenranix");
            group.AddRadioButtonsBool("Send usage data")
                .ShowLabel(false)
                .Get(() => sendAnalyticsEvents)
                .Set(v => sendAnalyticsEvents = v);
            group.AddLabel("Help improve Studio Pro by automatically sending usage data that allows us to identify issues and improve your experience. Studio Pro usage data does not contain sensitive information.");
            group.AddLabel("Turning this option off may result in certain functionality not working as expected or becoming unavailable.");
        }

        private void CollectXPathEditorControls(IGroup form)
        {
            // This binds straight to modelerSettingsManager.Settings instead of a staged field.
            // The value is written to the settings object whenever the Set lambda runs, and
            // UpdateSettings does not touch it.
            form.FindOrCreateGroupBox("XPath").AddCheckBox("Enable the visual Builder as the default XPath editor")
                .Get(() => this.modelerSettingsManager.Settings.EnableDataFiltersDefault)
                .Set(v => this.modelerSettingsManager.Settings.EnableDataFiltersDefault = v);
        }

        private void CollectFeedbackSurveyControls(IGroup form)
        {
            // Same restriction as the usage data group; when the group is hidden, the survey flag
            // is written back unchanged.
            if (marketRestrictions.DPAAnalyticsDisabled)
            {
                return;
            }

            GroupBoxSpec group = form.FindOrCreateGroupBox("Feedback survey");
            group.AddLabel("Show feedback survey periodically");
            group.AddRadioButtonsBool("Periodic Studio Pro feedback survey")
                .ShowLabel(false)
                .Get(() => showFeedbackSurveyPeriodically)
                .Set(v => showFeedbackSurveyPeriodically = v);
        }

        private void CollectAntivirusExclusionsControls(IGroup form)
        {
            // Off Windows the group is skipped and the flag is written back unchanged. The check
            // box is inverted: a stored true shows as unchecked, and checking the box stores
            // false.
            if(!System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
                return;
            form.FindOrCreateGroupBox("Antivirus exclusion")
                .AddCheckBox("Do not show antivirus exclusion notifications")
                .Get(() => !showAntivirusExclusionSuggestions)
                .Set(v => showAntivirusExclusionSuggestions = !v);
        }

        /// <summary>
        /// PreferencesForm.OnOKPressed calls this before saving. The proxy part writes into the
        /// settings it was given in Init rather than into this parameter.
        /// </summary>
        public void UpdateSettings(ModelerSettings settings)
        {
            proxySettingFormPart.OnOKPressed();
            UpdateAnalyticsEventsSettings(settings);
            enforceSoftwareRenderModeSetting.UpdateSettings(settings);
            settings.ShowFeedbackSurveyPeriodically = showFeedbackSurveyPeriodically;
            settings.ShowAntivirusExclusionSuggestions = showAntivirusExclusionSuggestions;
        }

        private void UpdateAnalyticsEventsSettings(ModelerSettings settings)
        {
            // An unchanged choice sends no event. Example: if the stored value is false and the
            // user chose true, the setting becomes true first and then an event carrying true is
            // sent. The reverse change sends an event carrying false before the setting turns
            // false.
            if (settings.SendAnalyticsEvents == sendAnalyticsEvents)
            {
                return;
            }

            // Whenever we want to enable the analytics, we should enable the client first, so the
            // event manager works. If we want to disable it, we should send the event first, and then disable the client.
            if (sendAnalyticsEvents)
            {
                settings.SendAnalyticsEvents = sendAnalyticsEvents;
                this.analyticsEventManager.SendEvent(() => new SendAnalyticsAnalyticsEvent(sendAnalyticsEvents));
            }
            else
            {
                this.analyticsEventManager.SendEvent(() => new SendAnalyticsAnalyticsEvent(sendAnalyticsEvents));
                settings.SendAnalyticsEvents = sendAnalyticsEvents;
            }
        }
    }
}
