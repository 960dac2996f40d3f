/*
 * Row view model for the recommendations tree. It serves either as a single recommendation row or
 * as a group header row that shows a count. IsToRead and Suppressed go through SetField for change
 * notification; the other properties are plain.
 */
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.Recommendations {
    internal class RecommendationsTreeItemModel : ViewModel {
        public Option<IRecommendationsTreeItemClickHandler> ClickHandler { get; set; }

        private RecommendationsTreeItemKind Kind { get; set; }

        public string Code { get; set; }
        private int GroupSize { get; set; }
        /// <summary>
        /// Wraps the count in parentheses after a space, so 5 becomes " (5)". Before SetAsGroup it
        /// reads " (-1)".
        /// </summary>
        public string GroupSizeText => $" ({GroupSize})";

        public bool IsGroupRow => Kind == RecommendationsTreeItemKind.GroupRow;

        public string Label { get; set; }

        public string DocumentationUrl { get; set; }

        public string Element { get; set; }

        public string Document { get; set; }

        public string Module { get; set; }

        public bool AutoFixable { get; set; }

        private bool isToRead;

        public bool IsToRead {
            get => isToRead;
            set => SetField(ref isToRead, value);
        }

        private bool suppressed;

        public bool Suppressed {
            get => suppressed;
            set => SetField(ref suppressed, value);
        }

        /// <summary>
        /// Raises change notifications for IsToRead and Suppressed without changing their values.
        /// </summary>
        public void RaiseWasUpdated() {
            OnPropertyChanged(nameof(IsToRead));
            OnPropertyChanged(nameof(Suppressed));
        }

        /// <summary>
        /// Uses the to-read icon when IsToRead is true, else the blank icon.
        /// </summary>
        public Image IsToReadImage => IsToRead ? EtoIcons.ZenranixAssistToRead : EtoIcons.ZenranixAssistBlank;

        public RecommendationsTreeItemModel() {
            isToRead = false;
            suppressed = false;
            Code = string.Empty;
            Label = string.Empty;
            Kind = RecommendationsTreeItemKind.RecommendationRow;
            DocumentationUrl = string.Empty;
            // -1 marks a row that has not been made a group.
            GroupSize = -1;
        }

        public Option<PerformanceBotRecommendation> Recommendation { get; set; }

        /// <summary>
        /// Turns the row into a group header; IsGroupRow and GroupSizeText both follow from this.
        /// </summary>
        public void SetAsGroup(int size) {
            Kind = RecommendationsTreeItemKind.GroupRow;
            GroupSize = size;
        }
    }
}
