/*
 * Project explorer tree node that shows an enumeration as a document, labelled with the
 * enumeration's name, and offers only the standard document context menu.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects.ProjectExplorers;

namespace Zenranix.Modeler.Integration
{
    public class AppServiceEnumerationNode : DocumentNode
    {
        public AppServiceEnumerationNode(IExplorerOperations explorerOperations, IEnumeration enumeration, ProjectExplorerTreeInfo info) : base(explorerOperations, enumeration, enumeration.Name, false,info,null)
        {
        }

        public override void CollectContextMenuItems(IList<MenuItemModel> items)
        {
            // Only the shared document entries are added; this node adds no items of its own.
            CollectDocumentContextMenuItems(items);
        }
    }
}
