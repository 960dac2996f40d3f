/*
 * Two explorer enums. InheritedStatus marks an item as normal, changed or in conflict, and
 * ProjectTreeType tells the project explorer tree apart from the tree of the new-document dialog.
 */
using System.Windows.Forms;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Operations;
using Zenranix.Modeler.Packages;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
    public enum InheritedStatus
    {
        Normal,
        Change,
        Conflict
    }

    public enum ProjectTreeType
    {
        ProjectExplorer,
        NewDocumentDialog
    }
}
