/*
 * Contract for views that report whether they can be deleted and that delete, returning an
 * optional workflow element.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    public interface IDeletableView
    {
        bool CanBeDeleted();

        Option<IWorkflowElement> Delete();
    }
}
