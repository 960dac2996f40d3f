/*
 * Tree row model for a project element, holding its enabled flag, label, element type and id.
 * Every PropertyChanged is forwarded to BindingPropertyChanged with the same sender and arguments.
 * The checkbox binding subscribes to that event.
 */
using System;
using System.ComponentModel;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Utility.Trees;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls {
    public class StaticCodeAnalysisProjectModelTreeItemModel : ViewModel, IStaticCodeAnalysisTreeItemModelWithEnable {
        public StaticCodeAnalysisProjectModelTreeItemModel() => PropertyChanged += OnPropertyChanged;

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e) => BindingPropertyChanged?.Invoke(sender, e);

        private bool isEnabled;

        public event EventHandler<EventArgs> BindingPropertyChanged;

        public bool IsEnabled {
            get => isEnabled;
            set => SetField(ref isEnabled, value);
        }

        private string label;

        public string Label {
            get => label;
            set => SetField(ref label, value);
        }

        private TypeOfElement typeOfElement;

        public TypeOfElement TypeOfElement {
            get => typeOfElement;
            set => SetField(ref typeOfElement, value);
        }

        public Guid Guid { get; set; }
    }

    public class StaticCodeAnalysisProjectModelTreeNode : Zenranix.Modeler.Utility.Trees.Node<StaticCodeAnalysisProjectModelTreeItemModel> {
        /// <summary>
        /// Node text is taken from Label at construction time. The remaining base arguments are
        /// null or false.
        /// </summary>
        public StaticCodeAnalysisProjectModelTreeNode(StaticCodeAnalysisProjectModelTreeItemModel model) : base(model, model.Label, null, false, false, null, false, null, null) {
        }
    }
}
