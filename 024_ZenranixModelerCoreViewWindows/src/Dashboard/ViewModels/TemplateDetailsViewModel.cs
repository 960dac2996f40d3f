/*
 * Holds the template whose details are shown and notifies bindings through SetField when another
 * template is assigned.
 */
using Zenranix.Modeler.Controls.ViewModels;

namespace Zenranix.Modeler.Core.View.Windows.Dashboard.ViewModels
{
    internal class TemplateDetailsViewModel : ViewModel
    {
        private NewAppTemplate _template;

        public NewAppTemplate Template
        {
            get {return _template;}
            set { SetField(ref _template, value, nameof(Template)); } 
        }

    }
}
