/*
 * Tree elements for a WSDL picker, each of which builds its own node and then, recursively, the
 * nodes of its children. The shown chain runs from a Marketplace modules folder, to its modules,
 * to the imported web services of each module ordered by name. A service element lists its
 * operations ordered by name. The icon manager is handed from the folder to the module elements,
 * which use it for module icons.
 */
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration.View
{
    public abstract class WsdlTreeElement
    {
        /// <summary>
        /// Each subclass supplies only its own node and its direct children; the recursion here
        /// builds the full subtree, and an element whose children are empty ends a branch.
        /// </summary>
        public Utility.Trees.Node<WsdlTreeElement> CreateNode()
        {
            var node = CreateNodeWithoutChildren();
            node.AddRange(CreateChildren().Select(c => c.CreateNode()));
            return node;
        }

        protected abstract Utility.Trees.Node<WsdlTreeElement> CreateNodeWithoutChildren();
        protected abstract IEnumerable<WsdlTreeElement> CreateChildren();
    }

    public class AppStoreModulesFolderWsdlTreeElement : WsdlTreeElement
    {
        private readonly IProject project;
        private readonly IIconManager iconManager;
        public AppStoreModulesFolderWsdlTreeElement(IProject project, IIconManager iconManager)
        {
            this.project = project;
            this.iconManager = iconManager;
        }

        protected override Utility.Trees.Node<WsdlTreeElement> CreateNodeWithoutChildren()
        {
            return new Utility.Trees.Node<WsdlTreeElement>(this, "Marketplace modules", Icons.ModuleImported, false, true, null, false, EtoIcons.ModuleImported, null);
        }

        protected override IEnumerable<WsdlTreeElement> CreateChildren()
        {
            // Only modules of the AppStore category are listed, each wrapped with the shared icon
            // manager.
            return project.GetModules(ModuleCategory.AppStore).Select(m => new ModuleWsdlTreeElement(m, iconManager));
        }
    }

    public class ModuleWsdlTreeElement : WsdlTreeElement
    {
        private readonly IModule module;
        private readonly IIconManager iconManager;

        public ModuleWsdlTreeElement(IModule module, IIconManager iconManager)
        {
            this.module = module;
            this.iconManager = iconManager;
        }

        protected override Utility.Trees.Node<WsdlTreeElement> CreateNodeWithoutChildren()
        {
            return new Utility.Trees.Node<WsdlTreeElement>(this, module.Name, iconManager.GetLegacyIcon(module, IconSize.ModelTree), false, true, null, false, iconManager.GetIcon(module), null);
        }

        protected override IEnumerable<WsdlTreeElement> CreateChildren()
        {
            // Imported web service documents found in the module are ordered by name before being
            // wrapped.
            return FolderUtil.GetDocuments<IImportedWebService>(module, false).OrderBy(w => w.Name).Select(s => new ImportedWebServiceWsdlTreeElement(s, iconManager));
        }
    }

    public class ServiceWsdlTreeElement : WsdlTreeElement
    {
        private readonly IServiceInfo serviceInfo;

        public ServiceWsdlTreeElement(IServiceInfo serviceInfo)
        {
            this.serviceInfo = serviceInfo;
        }

        protected override Utility.Trees.Node<WsdlTreeElement> CreateNodeWithoutChildren()
        {
            return new Utility.Trees.Node<WsdlTreeElement>(this, serviceInfo.Name, Icons.WebServices, false, true, null, false, EtoIcons.WebServices, null);
        }

        protected override IEnumerable<WsdlTreeElement> CreateChildren()
        {
            // Operations are ordered by name and become child elements of this service node.
            return serviceInfo.Operations.OrderBy(o => o.Name).Select(o => new OperationWsdlTreeElement(o));
        }
    }
}
