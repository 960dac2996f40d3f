/*
 * Combines the property, description, view and help-page contracts for a workflow element view,
 * and adds an optional properties form.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    public interface IWorkflowElementView : ICustomPropertiesProvider, Utility.IDescribable, IDocumentObjectView, IHelpPageNameProvider
    {
        bool HasProperties { get; }

        IDocumentObjectForm GetProperties();
    }
}
