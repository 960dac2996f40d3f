/*
 * A view model for one row of the best-practice tree, which is either a group header or a single
 * code. The row's kind decides what `Code` returns. A group row shows fixed text for its
 * `PerformanceBotCodeGroup`, and a code row shows its stored code. Every `PropertyChanged` raised
 * on the model is passed on through `BindingPropertyChanged` with the same sender and arguments,
 * so listeners that only take `EventHandler<EventArgs>` can follow changes.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.BestPracticeTree
{
    using System;
    using System.ComponentModel;
    using Zenranix.Modeler.Controls.ViewModels;
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;

    public class BestPracticeTreeItemModel : ViewModel, IStaticCodeAnalysisTreeItemModelWithEnable
    {
        public event EventHandler<EventArgs> BindingPropertyChanged;
        private string codeValue = string.Empty;
        private bool isEnabled;
        private string label = string.Empty;
        private PerformanceBotCodeGroup group;
        private BestPracticeTreeItemKind kind;
        private string documentationUrl = string.Empty;

        /// <summary>
        /// A new model is a code row with an empty code and an empty label until the caller sets
        /// other values.
        /// </summary>
        public BestPracticeTreeItemModel()
        {
            this.Code = string.Empty;
            this.Label = string.Empty;
            this.Kind = BestPracticeTreeItemKind.CodeRow;

#pragma warning disable WQ007 // Lib doesn't have anonymous functions in it's api, only event handlers
            this.PropertyChanged += this.OnPropertyChanged;
#pragma warning restore WQ007
        }

        public BestPracticeTreeItemKind Kind
        {
            get => this.kind;
            set => this.SetField(ref this.kind, value);
        }

        /// <summary>
        /// Reading and writing are not symmetric. The setter always stores into `codeValue`, but
        /// the getter goes through `CodeText`. For a group row the stored value is therefore
        /// hidden.
        /// </summary>
        public string Code
        {
            get => this.CodeText;
            set => this.SetField(ref this.codeValue, value);
        }

        /// <summary>
        /// The value depends on `Kind`. For example, if `Kind` is `GroupRow` and `Group` is `Page`,
        /// the result is "Pages" whatever was assigned to `Code`. An undefined enum value throws
        /// `InvalidOperationException`.
        /// </summary>
        private string CodeText
        {
            get
            {
                switch (this.Kind)
                {
                    case BestPracticeTreeItemKind.GroupRow:
                        return GetGroupText(this.Group);
                    case BestPracticeTreeItemKind.CodeRow:
                        return this.codeValue;
                    default:
                        throw new InvalidOperationException("Unhandled BestPracticeTreeItemKind");
                }
            }
        }

        public PerformanceBotCodeGroup Group
        {
            get => this.group;
            set => this.SetField(ref this.group, value);
        }

        /// <summary>
        /// Only `DomainModel`, `Page` and `Microflow` have text. Any other value throws, so reading
        /// `Code` on a group row with any other group fails.
        /// </summary>
        private static string GetGroupText(PerformanceBotCodeGroup codeGroup)
        {
            switch (codeGroup)
            {
                case PerformanceBotCodeGroup.DomainModel:
                    return "Domain Models";
                case PerformanceBotCodeGroup.Page:
                    return "Pages";
                case PerformanceBotCodeGroup.Microflow:
                    return "Microflows";
                default:
                    throw new InvalidOperationException("Unhandled PerformanceBotCodeGroup");
            }
        }

        public bool IsGroupRow => this.Kind == BestPracticeTreeItemKind.GroupRow;

        public bool IsEnabled
        {
            get => this.isEnabled;
            set
            {
                if (value != this.isEnabled)
                {
                    this.SetField(ref this.isEnabled, value);
                }
            }
        }

        /// <summary>
        /// `value.Equals` is called on the new value itself, so assigning null throws a
        /// `NullReferenceException`. The setter calls `SetField` only for an ordinal difference.
        /// </summary>
        public string Label
        {
            get => this.label;
            set
            {
                if (!value.Equals(this.label, StringComparison.Ordinal))
                {
                    this.SetField(ref this.label, value);
                }
            }
        }

        public string DocumentationUrl
        {
            get => this.documentationUrl;
            set
            {
                // The static `Equals` accepts null on either side, so this property, unlike
                // `Label`, can be set to null.
                if (!Equals(value, this.documentationUrl))
                {
                    this.SetField(ref this.documentationUrl, value);
                }
            }
        }

        /// <summary>
        /// Relays the original sender and arguments unchanged. Nothing is raised when no handler is
        /// attached.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.BindingPropertyChanged?.Invoke(sender, e);
        }
    }
}
