/*
 * Shows a two-step feedback survey in a popup: first a rating with an optional comment, then a
 * thank-you screen. Setting a FeedbackSurveyViewModel as DataContext queues both steps, so it must
 * happen before GetContent. GetContent then builds the header, body and footer and moves the first
 * step into the body. Each press of the shared next button passes the current step's answers to
 * that step's submit command, then dequeues the next step, and closes the popup once the queue is
 * empty. The view model owns the score radio group, enables submission only when required answers
 * are filled, raises FeedbackSubmitted, and asks the popup to move to the main window's bottom
 * right when that window moves or resizes.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Eto.Forms;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.Controls.RadioButtons;
using Zenranix.Modeler.Controls.RadioButtons.ViewModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Feedback
{
    internal class FeedbackSurveyPopup : Popup
    {
        /// <summary>
        /// Steps are consumed first in, first out, and each is shown once; there is no way back to
        /// an earlier step.
        /// </summary>
        private readonly System.Collections.Generic.Queue<ISurveyViewState> viewStates;
        private ISurveyViewState? currentViewState;

        private FeedbackSurveyViewModel? viewModel;
        private Panel? body;
        private Button? nextStateButton;

        public FeedbackSurveyPopup()
        {
            Title = "Feedback Survey";
            viewStates = new System.Collections.Generic.Queue<ISurveyViewState>();
            Owner = Application.Instance.MainForm;
            FocusOnShow = false;
        }

        public override void Close()
        {
            // Hides the view model before the window closes. viewModel is null if the DataContext
            // was never a FeedbackSurveyViewModel, so nothing is hidden then.
            viewModel?.Hide();
            base.Close();
        }
        
        protected override void OnDataContextChanged(EventArgs e)
        {
            base.OnDataContextChanged(e);
            // Detaches the previous view model so that a replaced DataContext no longer moves this
            // popup.
            if (viewModel != null)
            {
                viewModel.LocationUpdateRequired -= UpdatePopupLocation;
            }

            // For any other DataContext the method stops here without queuing steps; viewModel
            // keeps its old, already detached reference.
            if (DataContext is not FeedbackSurveyViewModel feedbackSurveyViewModel)
            {
                return;
            }

            viewModel = feedbackSurveyViewModel;
            // Steps are appended on every matching DataContext change, so a second assignment adds
            // another pair behind any steps still queued.
            viewStates.Enqueue(new SurveyInProgressViewState(viewModel));
            viewStates.Enqueue(new SurveyDoneViewState());
            viewModel.LocationUpdateRequired += UpdatePopupLocation;
        }
        
        protected override StackLayout GetContent()
        {
            var content = new StackLayout
            {
                ID = "FeedbackSurveyPopup",
                Style = "SurveyPopupStyle",
                Items =
                {
                    CreateHeader(),
                    CreateSeparator(),
                    CreateBody(),
                    CreateSeparator(),
                    new StackLayoutItem(CreateFooter(), HorizontalAlignment.Right)
                }
            };

            // This runs after the initializer because CreateBody and CreateNextButton assign body
            // and nextStateButton there, and UpdateViewState dereferences both. Its result is
            // ignored, so an empty queue leaves the body blank.
            UpdateViewState();
            return content;
        }

        private bool UpdateViewState()
        {
            // When the queue is empty, currentViewState is set to null and false tells the caller
            // that there are no more steps.
            if (!viewStates.TryDequeue(out currentViewState))
            {
                return false;
            }

            body!.Content = currentViewState.CreateContent();
            nextStateButton!.Text = currentViewState.SubmitButtonText;
            // A new command is built for each step because it subscribes to that step's own
            // SubmitCommand.
            nextStateButton.Command = CreateNextStateButtonCommand();

            return true;
        }

        private RelayCommand CreateNextStateButtonCommand()
        {
            var command = new RelayCommand(
                () =>
                {
                    // Answers are read when the button is pressed. The done step has no submit
                    // command, so for it only the advance happens.
                    var answers = currentViewState!.GetAnswers();
                    currentViewState.SubmitCommand?.Execute(new FeedbackSurveyResults(answers));
                    // Example: the first press sends the rating and comment and shows the
                    // thank-you step; the second press, on "Done", finds the queue empty and
                    // closes the popup.
                    if (!UpdateViewState())
                    {
                        Close();
                    }
                }, canExecute: () =>
                {
                    var answers = currentViewState!.GetAnswers();
                    // A step without a submit command counts as executable, so the Done button
                    // stays enabled.
                    return currentViewState.SubmitCommand?.CanExecute(new FeedbackSurveyResults(answers)) ?? true;
                });

            if (currentViewState!.SubmitCommand != null)
            {
                // The view model calls UpdateCanExecute on its command when the rating changes;
                // relaying that here makes the button re-check whether it can be pressed.
                currentViewState.SubmitCommand.CanExecuteChanged += (_, _) => command.UpdateCanExecute();
            }

            return command;
        }

        private StackLayout CreateHeader()
        {
            return new StackLayout
            {
                Style = "SurveyHeaderStyle",
                Items =
                {
                    new StackLayoutItem(new Label { Text = "Help us improve".I18n() }, HorizontalAlignment.Stretch, true),
                    new StackLayoutItem(CreateCloseButton(), HorizontalAlignment.Right)
                }
            };
        }

        private CustomStateButton CreateCloseButton()
        {
            // Goes through the overridden Close, so the view model is hidden as well.
            return new CustomStateButton((_, _) => Close())
            {
                ID = "CloseButton",
                Style = "SurveyCloseButtonStyle"
            };
        }

        private Panel CreateBody()
        {
            return body = new Panel { Style = "SurveyBodyStyle" };
        }

        private Panel CreateFooter()
        {
            return new Panel
            {
                Style = "SurveyFooterStyle",
                Content = CreateNextButton()
            };
        }

        private Button CreateNextButton()
        {
            // The same button is stored as the popup's DefaultButton and in nextStateButton, whose
            // text and command UpdateViewState replaces for each step.
            return DefaultButton = nextStateButton = new Button { ID = "NextStateButton" };
        }

        private static Panel CreateSeparator()
        {
            return new Panel { Style = "SurveySeparatorStyle" };
        }

        private void UpdatePopupLocation()
        {
            // The location is recomputed from the current content bounds each time the main window
            // moves or resizes.
            Location = viewModel!.GetLocation(Content.Bounds);
        }
    }

    internal class FeedbackSurveyResults(System.Collections.Generic.IDictionary<SurveyQuestion, string> answers)
    {
        public System.Collections.Generic.IDictionary<SurveyQuestion, string> Answers { get; } = answers;
    }

    internal class FeedbackSurveyViewModel : PopupViewModel
    {
        /// <summary>
        /// The list order is the button order: GetScore maps the selected button's index back into
        /// this list. Only the two ends carry a description.
        /// </summary>
        private readonly System.Collections.Generic.List<(int value, string valueString, Eto.Drawing.Image Image, LocalizableString Description)> scores =
        [
            (-2, "-2", EtoIcons.MinusTwoRating, 
                "Dissatisfied".I18n()),
            (-1, "-1", EtoIcons.MinusOneRating, 
                LocalizableString.Empty),
            (0, "0", EtoIcons.ZeroRating, 
                LocalizableString.Empty),
            (1, "1", EtoIcons.PlusOneRating, 
                LocalizableString.Empty),
            (2, "2", EtoIcons.PlusTwoRating, 
                "Satisfied".I18n())
        ];

        private readonly IMainWindowManager mainWindowManager;
        private readonly RelayCommand<FeedbackSurveyResults> submitCommand;
        
        public Guid Id { get; }
        public override int Width => 400;
        public override bool HideOnEsc => false;
        public override bool HideOnFocusLost => false;

        public RadioButtonGroupViewModel ScoresGroupViewModel { get; private set; }
        public ICommand SubmitCommand => submitCommand;

        public event Action? LocationUpdateRequired;
        public event Action<FeedbackSurveyResults>? FeedbackSubmitted;

        public FeedbackSurveyViewModel(IMainWindowManager mainWindowManager, ISurveySettings surveySettings)
        {
            Id = Guid.NewGuid();
            this.mainWindowManager = mainWindowManager;

            if (surveySettings.UseEmojisForRating)
            {
                CreateScoresGroupWithEmojis();
            }
            else
            {
                CreateScoresGroup();
            }

            // The command runs Submit only through the view passing answers; CanSubmit decides
            // whether the Send button is enabled.
            submitCommand = new RelayCommand<FeedbackSurveyResults>(Submit, CanSubmit);

            mainWindowManager.SizeChanged += OnLocationUpdateRequired;
            mainWindowManager.LocationChanged += OnLocationUpdateRequired;
            // Selecting a rating can change whether submission is allowed, so the command is told
            // to re-check.
            ScoresGroupViewModel.PropertyChanged += ScoresGroupViewModelOnPropertyChanged;
        }

        public string GetScore()
        {
            // Example: picking the fourth button gives index 3, scores[3].value is 1, and the
            // result is "1". Without a match IndexOf gives -1 and the score is an empty string.
            var index = ScoresGroupViewModel.Buttons.IndexOf(ScoresGroupViewModel.SelectedButton);
            return index <= -1 ? string.Empty : scores[index].value.ToString();
        }

        /// <summary>
        /// On Windows the inset depends on window state: full screen (13,15), maximized (15,15),
        /// otherwise (8,8). Other systems use (8,3).
        /// </summary>
        protected override Eto.Drawing.Point Offset =>
            OperatingSystem.IsWindows()
                ? mainWindowManager.IsFullScreen
                    ? new Eto.Drawing.Point(13, 15)
                    : mainWindowManager.IsMaximized
                        ? new Eto.Drawing.Point(15, 15)
                        : new Eto.Drawing.Point(8, 8)
                : new Eto.Drawing.Point(x: 8, 3);

        protected override bool RestrictLocationToScreen => false;

        protected override Eto.Drawing.Point GetDesiredLocation(Eto.Drawing.Rectangle popupContentBoundingBox)
        {
            // We need to show the popup in the bottom right corner of the window.
            var windowBottomRight = mainWindowManager.WindowBounds.BottomRight;
            var popupBottomLeft = popupContentBoundingBox.BottomLeft;

            // Example on Windows with a normal window, window bottom right (1920,1080) and content
            // bottom left (0,200): x = 1920-400-0-1-8 = 1511 and y = 1080-28-200-1-8 = 843.
            int x = windowBottomRight.X - this.Width- popupBottomLeft.X - 1 - Offset.X;
            int y = windowBottomRight.Y - 28 - popupBottomLeft.Y - 1 - Offset.Y;
            return new Eto.Drawing.Point(x, y);
        }
        
        protected override void Dispose(bool disposing)
        {
            // Detaching here means the main window manager and the radio group no longer hold
            // references to this view model through these handlers.
            if (disposing)
            {
                mainWindowManager.SizeChanged -= OnLocationUpdateRequired;
                mainWindowManager.LocationChanged -= OnLocationUpdateRequired;
                ScoresGroupViewModel.PropertyChanged -= ScoresGroupViewModelOnPropertyChanged;
            }

            base.Dispose(disposing);
        }

        protected virtual void OnLocationUpdateRequired()
        {
            LocationUpdateRequired?.Invoke();
        }

        protected virtual void OnFeedbackSubmitted(FeedbackSurveyResults results)
        {
            FeedbackSubmitted?.Invoke(results);
        }

        private void ScoresGroupViewModelOnPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a change of SelectedButton, compared ordinally, triggers a re-check; other
            // property changes are ignored.
            if (string.Equals(e.PropertyName, nameof(RadioButtonGroupViewModel.SelectedButton), StringComparison.Ordinal))
            {
                submitCommand.UpdateCanExecute();
            }
        }

        private void CreateScoresGroup()
        {
            // The plain variant shows the number text with a normal radio kind; the emoji variant
            // below uses toggle buttons with the image as both images.
            ScoresGroupViewModel = new RadioButtonGroupViewModel(RadioButtonKind.Normal);
            for (var i = 0; i < scores.Count; i++)
            {
                var score = scores[i];
                // Automation IDs RadioButton0 to RadioButton4 follow the list index, so -2 is
                // RadioButton0.
                ScoresGroupViewModel
                    .AddButton(null, score.valueString.NotI18n(), null, false, score.Description)
                    .WithAutomationId($"RadioButton{i}");
            }
        }

        private void CreateScoresGroupWithEmojis()
        {
            ScoresGroupViewModel = new RadioButtonGroupViewModel(RadioButtonKind.Toggle);
            for (var i = 0; i < scores.Count; i++)
            {
                var score = scores[i];
                ScoresGroupViewModel
                    .AddButton(null, score.Image, score.Image, null, false, score.Description)
                    .WithAutomationId($"RadioButton{i}");
            }
        }

        private void Submit(FeedbackSurveyResults results)
        {
            OnFeedbackSubmitted(results);
        }

        private static bool CanSubmit(FeedbackSurveyResults results)
        {
            // An answer blocks submission only when its question is required and its value is null
            // or empty; an empty answer set passes. If Score is required, the button stays
            // disabled until a rating is chosen, since GetScore then returns an empty string.
            return results.Answers.All(a => !a.Key.IsRequired || !string.IsNullOrEmpty(a.Value));
        }
    }

    internal class SurveyDoneViewState : ISurveyViewState
    {
        /// <summary>
        /// The done step has no command and an empty answer set, so its button only advances the
        /// queue.
        /// </summary>
        public LocalizableString SubmitButtonText => (LocalizableString)"Done";
        public ICommand? SubmitCommand => null;

        public System.Collections.Generic.IDictionary<SurveyQuestion, string> GetAnswers()
        {
            return new System.Collections.Generic.Dictionary<SurveyQuestion, string>();
        }

        public Control CreateContent()
        {
            return new StackLayout
            {
                Style = "SurveyContentStyle",
                Items =
                {
                    new StackLayoutItem
                    {
                        // Expanding empty items above and below centre the checkmark and thank-you
                        // text vertically.
                        Expand = true
                    },
                    new StackLayoutItem(new ImageView { Image = EtoIcons.CheckmarkSuccess, Style = "SurveySuccessImageStyle" },
                        HorizontalAlignment.Center),
                    new StackLayoutItem(new Label { Text = "Thank you for your feedback!".I18n() },
                        HorizontalAlignment.Center),
                    new StackLayoutItem
                    {
                        Expand = true
                    }
                }
            };
        }
    }

    internal class SurveyInProgressViewState(FeedbackSurveyViewModel viewModel) : ISurveyViewState
    {
        /// <summary>
        /// Assigned only in CreateContent, so GetAnswers must not run before the content has been
        /// built.
        /// </summary>
        private TextArea? feedbackArea;

        public LocalizableString SubmitButtonText => (LocalizableString)"Send Feedback";
        public ICommand SubmitCommand => viewModel.SubmitCommand;

        public System.Collections.Generic.IDictionary<SurveyQuestion, string> GetAnswers()
        {
            // An empty text area gives an empty comment.
            var comment = feedbackArea!.Text;

            return new System.Collections.Generic.Dictionary<SurveyQuestion, string>
            {
                { SurveyQuestion.Score, viewModel.GetScore() },
                { SurveyQuestion.ScoreExplanation, comment }
            };
        }

        public Control CreateContent()
        {
            // Every call creates a new text area, and GetAnswers reads whichever was created last.
            feedbackArea = new TextArea { ID = "FeedbackArea" };
            return new StackLayout
            {
                Style = "SurveyContentStyle",
                Items =
                {
                    new Label { Text = "How satisfied are you with Studio Pro?".I18n() },
                    new StackLayoutItem(new RadioButtonGroup(viewModel.ScoresGroupViewModel) { ID = "RadioButtonGroup" }, HorizontalAlignment.Stretch),
                    new Label { Text = "Why did you choose this score? (optional)".I18n() },
                    new StackLayoutItem(feedbackArea, VerticalAlignment.Stretch, true) { HorizontalAlignment = HorizontalAlignment.Stretch }
                }
            };
        }
    }
}
