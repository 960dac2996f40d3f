/*
 * Creates views for workflow elements, passing the icon manager and page document type received by
 * its constructor to each WorkflowView it builds.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    [Service]
    public class WorkflowViewProvider : WorkflowElementViewProvider<Workflow>
    {
        private readonly IIconManager iconManager;
        private readonly IPageDocumentType pageDocumentType;

        public WorkflowViewProvider(IIconManager iconManager, IPageDocumentType pageDocumentType)
        {
            this.iconManager = iconManager;
            this.pageDocumentType = pageDocumentType;
        }

        protected override WorkflowElementView<Workflow> CreateView(Workflow element)
        {
            return new WorkflowView(element, iconManager, pageDocumentType);
        }
    }
}
