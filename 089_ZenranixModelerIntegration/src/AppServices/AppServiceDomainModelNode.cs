/*
 * Project explorer node that shows a consumed app service's implementation module domain model,
 * captioned "Domain Model". On opening, its context menu adds the document items from
 * CollectDocumentContextMenuItems.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Zenranix.Modeler.Projects.ProjectExplorers;

namespace Zenranix.Modeler.Integration.AppServices
{
    class AppServiceDomainModelNode : DocumentNode
	{
        public AppServiceDomainModelNode(ConsumedAppService document, ProjectExplorerTreeInfo info) : base(document.ImplementationModule.DomainModel, "Domain Model", false, info, null) 
        {
        }
        
        public override void ContextMenuOpening(ProjectExplorerControl control, List<ToolStripItem> items)
		{
            CollectDocumentContextMenuItems(items);
        }
    }
}
