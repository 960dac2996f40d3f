/*
 * Feeds a tree control. Without a description it shows the project's user modules, their imported
 * web services, each service and its operations. With a description it starts directly at that
 * description's services. Children below the root are sorted by name, and operations are the
 * leaves.
 */
namespace Zenranix.Modeler.Integration.WebServices
{
    using System.Collections;
    using System.Linq;

    using Aga.Controls.Tree;

    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Projects;

    public class WsdlTreeModel : TreeModelBase
    {
        private readonly WsdlDescription description;
        private readonly IProject project;

        public WsdlTreeModel(IProject project, WsdlDescription description = null)
        {
            this.description = description;
            this.project = project;
        }

        public override IEnumerable GetChildren(TreePath treePath)
        {
            if (treePath.IsEmpty())
            {
                // At the root, a description passed to the constructor replaces the project's
                // module listing.
                return description == null ? (IEnumerable)project.UserModules : description.Services;
            }

            var lastNode = treePath.LastNode;

            var folder = lastNode as IFolder;
            if (folder != null)
            {
                return folder.GetDocuments<ImportedWebService>(false).OrderBy(w => w.Name);
            }

            var wsdl = lastNode as ImportedWebService;
            if (wsdl != null)
            {
                // A web service without a description shows no children.
                return wsdl.Description == null ? null : wsdl.Description.Services.OrderBy(s => s.Name);
            }

            var service = lastNode as ServiceInfo;
            if (service != null)
            {
                return service.Operations.OrderBy(o => o.Name);
            }

            return null;
        }

        public override bool IsLeaf(TreePath treePath)
        {
            return treePath.LastNode is OperationInfo;
        }

        internal void RaiseStructureChanged(Module module)
        {
            // Tells the tree that everything under the module changed, so it reloads that subtree.
            OnStructureChanged(new TreePathEventArgs(new TreePath(module)));
        }
    }
}
