/*
 * Adds a "Feedback" top-level menu whose two entries open a standalone survey popup: one rates
 * with plain numbers and the other with emoji images. The provider keeps at most one survey view
 * model in its field. A click is ignored while that view model is visible, and its Closed handler
 * unhooks itself and clears the field so that the next click builds a fresh one. The nested popup
 * puts a "Demo version" label above the normal survey content, and the nested settings class
 * supplies an empty question list and the emoji flag.
 */
using System.Collections.Generic;
using Eto.Forms;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Feedback
{
    [Service]
    internal class DevFeedbackMenuItemsProvider(IMainWindowManager mainWindowManager, IPopupManager popupManager)
        : Menus.IMenuItemsProvider
    {
        private FeedbackSurveyViewModel? feedbackSurveyViewModel;

        public IEnumerable<IMenuItemViewModel> GetMenuItems()
        {
            // The parent entry's action does nothing; only its two submenu entries act, and they
            // are ordered 0 and 1 inside the Feedback menu.
            yield return new MenuItemViewModel(
                Controls.Menus.TopLevelMenu.Feedback, order: 1,
                "Feedback".NotI18n(), action: () => { },
                submenu:
                [
                    new MenuItemViewModel(
                        Controls.Menus.TopLevelMenu.Feedback, order: 0,
                        "Submit Feedback...".NotI18n(), () => ShowSurveyPopup(showEmojis: false),
                        enabled: true
                    ),
                    new MenuItemViewModel(
                        Controls.Menus.TopLevelMenu.Feedback, order: 1,
                        "Submit Feedback with emojis...".NotI18n(), () => ShowSurveyPopup(showEmojis: true),
                        enabled: true
                    )
                ],
                enabled: true);
        }

        private void ShowSurveyPopup(bool showEmojis)
        {
            // A null field gives null rather than true here, so the first click goes ahead; a
            // click while a survey is showing is dropped instead of stacking a second popup.
            if (feedbackSurveyViewModel?.Visible == true)
            {
                return;
            }

            var surveySettings = new DevSurveySettings(showEmojis);
            // Each opening builds a new view model, so the emoji choice from this click decides
            // how the rating buttons look.
            feedbackSurveyViewModel = new FeedbackSurveyViewModel(mainWindowManager, surveySettings);
            // The handler is attached before the popup is shown, so closing this popup clears the
            // field and allows the next opening.
            feedbackSurveyViewModel.Closed += OnFeedbackSurveyClosed;

            popupManager.ShowStandalone<DemoFeedbackSurveyPopup>(feedbackSurveyViewModel);
        }

        private void OnFeedbackSurveyClosed()
        {
            // Detaching first releases the provider from the old view model. The null-forgiving
            // operator relies on Closed firing while the field still holds the view model that
            // raised it.
            feedbackSurveyViewModel!.Closed -= OnFeedbackSurveyClosed;
            feedbackSurveyViewModel = null;
        }
        
        private class DemoFeedbackSurveyPopup : FeedbackSurveyPopup
        {
            protected override StackLayout GetContent()
            {
                // The base content is built first, which also puts the first survey state into its
                // body, and is then placed below the label.
                var content = base.GetContent();
                var container = new StackLayout
                {
                    HorizontalContentAlignment = HorizontalAlignment.Stretch, Items =
                    {
                        new Label { Text = "Demo version" }
                    }
                };

                container.Items.Add(content);

                return container;
            }
        }

        private class DevSurveySettings : ISurveySettings
        {
            /// <summary>
            /// With no questions, the only answers are the fixed Score and ScoreExplanation pair
            /// from the in-progress state.
            /// </summary>
            public IReadOnlyList<SurveyQuestion> Questions { get; } = [];
            public bool UseEmojisForRating { get; set; }

            public DevSurveySettings(bool showEmojis)
            {
                UseEmojisForRating = showEmojis;
            }
        }
    }
}
