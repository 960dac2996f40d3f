/*
 * Shows a periodic feedback survey popup and reports it to analytics. The popup is offered when
 * the local runtime starts launching, once the stored schedule date has passed, provided surveys
 * are enabled and analytics are not market-restricted. Only one view model is tracked at a time:
 * handlers are attached when it is shown and detached when it closes. Showing the popup pushes the
 * next showing 30 days out, and submitting pushes it 90 days out. The submitted event is sent with
 * the DPA opt-out temporarily overridden.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Feedback;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;

namespace Zenranix.Modeler.Core.View.Feedback
{
    [Service]
    internal class SurveyManager : ISurveyManager
    {
        private readonly ISurveySettings surveySettings;
        private readonly IPopupManager popupManager;
        private readonly IMainWindowManager mainWindowManager;
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IMarketRestrictions marketRestrictions;
        private readonly IDPAStatusManager dpaStatusManager;
        private FeedbackSurveyViewModel? feedbackSurveyViewModel;

        public SurveyManager(
            ISurveySettings surveySettings,
            IPopupManager popupManager,
            IMainWindowManager mainWindowManager,
            IAnalyticsEventManager analyticsEventManager,
            IModelerSettingsManager modelerSettingsManager,
            IMarketRestrictions marketRestrictions,
            ILocalRunner localRunner,
            IDPAStatusManager dpaStatusManager)
        {
            this.surveySettings = surveySettings;
            this.popupManager = popupManager;
            this.analyticsEventManager = analyticsEventManager;
            this.mainWindowManager = mainWindowManager;
            this.analyticsEventManager = analyticsEventManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.marketRestrictions = marketRestrictions;
            this.dpaStatusManager = dpaStatusManager;
            // Launching the runtime is the only automatic trigger; ShowFeedbackSurvey can also be
            // called directly, which skips the schedule check.
            localRunner.RuntimeLaunching += OnRuntimeLaunching;
        }

        public void ShowFeedbackSurvey()
        {
            if (feedbackSurveyViewModel?.Visible ?? false) { return; } // survey already shown
            if (!modelerSettingsManager.Settings.ShowFeedbackSurveyPeriodically || marketRestrictions.DPAAnalyticsDisabled) { return; } // surveys switched off or analytics restricted
            // Each showing gets a new view model, whose Id links the opened and submitted
            // analytics events.
            feedbackSurveyViewModel = new FeedbackSurveyViewModel(mainWindowManager, surveySettings);
            feedbackSurveyViewModel.Shown += OnFeedbackSurveyViewModelShown;
            feedbackSurveyViewModel.Closed += OnFeedbackSurveyClosed;
            feedbackSurveyViewModel.FeedbackSubmitted += OnFeedbackSurveySubmitted;
            popupManager.ShowStandalone<FeedbackSurveyPopup>(feedbackSurveyViewModel);
        }

        private void OnFeedbackSurveyViewModelShown()
        {
            string? id = feedbackSurveyViewModel?.Id.ToString();
            string variant = surveySettings.GetPopupVariant();
            // Question IDs map to question texts, so the event records which wording was shown.
            var questions = surveySettings.Questions.ToDictionary(k => k.ID, v => v.Question);
            analyticsEventManager.SendEvent(() => new SurveyPopupOpenedEvent(id, variant, questions));
            // Today plus 30 means the next showing is eligible from midnight 30 days later,
            // compared against DateTime.Now in OnRuntimeLaunching.
            modelerSettingsManager.GlobalSettings.FeedbackSurveySchedule = DateTime.Today.AddDays(30); // show survey again after 30 days
            modelerSettingsManager.SaveSettings();
        }

        private void OnFeedbackSurveySubmitted(FeedbackSurveyResults results)
        {
            string? id = feedbackSurveyViewModel?.Id.ToString();
            var answers = results.Answers.ToDictionary(k => k.Key.ID, v => v.Value);
            try
            {
                // finally restores the override even if SendEvent throws, so other events keep
                // respecting the user's opt-out.
                dpaStatusManager.OverrideDpaOptOut = true; // send analytics event regardless of user preferences for this event
                analyticsEventManager.SendEvent(() => new SurveyPopupSubmittedEvent(id, answers));
            }
            finally
            {
                dpaStatusManager.OverrideDpaOptOut = false;
            }
            // Submission happens after Shown, so this 90-day date replaces the 30-day date set
            // there.
            modelerSettingsManager.GlobalSettings.FeedbackSurveySchedule = DateTime.Today.AddDays(90); // show survey again after 90 days for those that submitted a rating
            modelerSettingsManager.SaveSettings();
        }

        private void OnFeedbackSurveyClosed()
        {
            // Detaching stops the closed popup from raising events into this manager. Clearing the
            // field lets the next ShowFeedbackSurvey create a fresh view model.
            feedbackSurveyViewModel!.Shown -= OnFeedbackSurveyViewModelShown;
            feedbackSurveyViewModel!.Closed -= OnFeedbackSurveyClosed;
            feedbackSurveyViewModel!.FeedbackSubmitted -= OnFeedbackSurveySubmitted;
            feedbackSurveyViewModel = null;
        }

        private void OnRuntimeLaunching()
        {
            // The survey is skipped while the schedule date is still in the future, or if surveys
            // are disabled, or if analytics are restricted.
            if (modelerSettingsManager.GlobalSettings.FeedbackSurveySchedule > DateTime.Now
                || !modelerSettingsManager.Settings.ShowFeedbackSurveyPeriodically
                || marketRestrictions.DPAAnalyticsDisabled) { return; }
            ShowFeedbackSurvey();
        }
    }
}
