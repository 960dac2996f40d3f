/*
 * Builds a dialog that pages through several recommendations one at a time, drawing from a shared
 * CarouselViewModel. CollectControls lays out a row of Previous button, position label and Next
 * button. It then fills in the current message's sections through ApplyControlSchema and remembers
 * the form it was given. Once OnLoad subscribes to the view model's PropertyChanged, any change,
 * such as Left or Right moving the position, calls RebuildContents on that form, which redraws the
 * controls for the new current message. GetButtons offers an OK button captioned with the current
 * message's fix label only when that label exists, plus Close.
 */
using Zenranix.Modeler.Theming;
using Zenranix.Common;
using Zenranix.Modeler.UIFramework;
using System.Collections.Generic;
using System.ComponentModel;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Dialogs
{
    internal class MultiRecommendationL2L3DialogFormSpec : DefaultFormSpec
    {
        /// <summary>
        /// Set on each CollectControls call and null until the first one, so a property change
        /// before then rebuilds nothing.
        /// </summary>
        private IUIFrameworkForm uiForm;
        private const string likeToFix = "Would you like ObleVio Performance Bot to fix the issue?";
        private const string identifiedIssue = "Identified issue";
        private const string potentialImpact = "Potential impact";
        private const string howToFix = "How to fix";
        /// <summary>
        /// Both arrow columns keep this width even when their button is left out, so the position
        /// label stays in place on every item.
        /// </summary>
        private const int prevNextButtonWidth = 75;
        private readonly string title;

        private CarouselViewModel CarouselViewModel { get; }

        public MultiRecommendationL2L3DialogFormSpec([NotNull] CarouselViewModel carouselViewModel, string title)
        {
            this.CarouselViewModel = carouselViewModel;
            this.title = title;
        }

        /// <summary>
        /// Shows the total count, for example "ObleVio Performance Recommendation (3)".
        /// </summary>
        public override string Title => $"{title} ({CarouselViewModel.Messages.Count})";

        public override void CollectControls(IGroup grp, IUIFrameworkForm form)
        {
            var prevNext = grp.AddTable();

            var prevButton = prevNext.AddColumn(ColumnWidth.Absolute(prevNextButtonWidth));
            // When CanGoLeft is false no Previous button is added, and the column stays empty at
            // its fixed width.
            if (CarouselViewModel.CanGoLeft)
            {
                prevButton.AddButton("Previous", () => this.CarouselViewModel?.Left());
            }

            prevNext.AddSpacing();

            // The position is zero-based, so CurrentPosition 0 with 3 messages reads
            // "Recommendation 1 of 3".
            var label = prevNext.AddColumn(ColumnWidth.SizeToContent).AddLabel($"Recommendation {CarouselViewModel.CurrentPosition + 1} of {CarouselViewModel.Messages.Count}");

            prevNext.AddSpacing();

            var nextButton = prevNext.AddColumn(ColumnWidth.Absolute(prevNextButtonWidth));
            if (CarouselViewModel.CanGoRight)
            {
                nextButton.AddButton("Next", () => this.CarouselViewModel?.Right());
            }

            grp.ApplyControlSchema(identifiedIssue, CarouselViewModel.CurrentMessage.L2Identified, potentialImpact,
                CarouselViewModel.CurrentMessage.L2PotentialImpact, howToFix, CarouselViewModel.CurrentMessage.L2HowToFix,
                CarouselViewModel.CurrentMessage.Note, CarouselViewModel.CurrentMessage.LinkLabel,
                CarouselViewModel.CurrentMessage.HelpPageUri, HasFix, likeToFix);

            this.uiForm = form;
        }

        private bool HasFix => CarouselViewModel.CurrentMessage.FixButtonLabel.HasValue;

        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            var result = new List<ButtonSpec>();

            if (this.CarouselViewModel != null)
            {
                var maybeLabel = this.CarouselViewModel.CurrentMessage.FixButtonLabel;
                if (maybeLabel.HasValue)
                {
                    result.Add(new OkButton(maybeLabel.Value));
                }
            }

            result.Add(new CancelButton("Close"));
            return result;
        }

        private void OnViewModelPropertyChanged(object c, PropertyChangedEventArgs args)
        {
            this.uiForm?.RebuildContents();
        }

        public override void OnLoad()
        {
            base.OnLoad();

            if (this.CarouselViewModel != null)
            {
                this.CarouselViewModel.PropertyChanged += OnViewModelPropertyChanged;
            }
        }
    }
}
