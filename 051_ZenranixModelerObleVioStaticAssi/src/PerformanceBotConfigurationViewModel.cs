/*
 * Builds two trees once, during construction, for setting up static analysis. One tree holds the
 * project's user modules, each with its domain model, microflows and pages. The other holds
 * best-practice codes under the controller's groups. A project node starts enabled unless its Guid
 * is in the given suppression ids, and a code node starts enabled unless its code is in the
 * disabled list. Both trees are turned into lists in the constructor, so later changes to the
 * project or the controller do not show up in them.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View
{
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls;
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Zenranix.Common.Util;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.BestPracticeTree;

    public class PerformanceBotConfigurationViewModel
    {
        private readonly IProject project;
        /// <summary>
        /// Ids of modules, domain models, microflow and page roots, microflows and pages whose
        /// nodes start disabled; Contains is called once for each node built.
        /// </summary>
        private readonly IEnumerable<Guid> suppressionIds;
        private readonly IStaticCodeAnalysisController staticCodeAnalysisController;

        public IEnumerable<StaticCodeAnalysisProjectModelTreeNode> ProjectModelTreeNodes { get; set; }
        public IEnumerable<BestPracticeTreeNode> BestPracticeTreeNodes { get; set; }

        public PerformanceBotConfigurationViewModel(IProject project, IEnumerable<Guid> suppressionIds, IEnumerable<string> disabledBestPractices, IStaticCodeAnalysisController staticCodeAnalysisController)
        {
            this.project = project;
            this.suppressionIds = suppressionIds;
            this.staticCodeAnalysisController = staticCodeAnalysisController;

            // Both builders read project, suppressionIds and the controller, so those fields must
            // be assigned before these calls.
            this.ProjectModelTreeNodes = CreateTreeNodes().ToList();
            this.BestPracticeTreeNodes = CreateBestPracticeTreeNodes(disabledBestPractices).ToList();
        }

        private IEnumerable<BestPracticeTreeNode> CreateBestPracticeTreeNodes(IEnumerable<string> disabledBestPractices)
        {
            // Turning the list into a set makes each per-code check a set lookup, and repeated
            // codes in the input collapse into one.
            var disabledBestPracticesSet = disabledBestPractices.ToHashSet();
            
            // ToList fixes the group node instances before OrderBy. The ForEach below and the
            // constructor's later ToList therefore enumerate the same nodes, and the children
            // added here stay attached.
            var bestPracticeTreeNodes = this.staticCodeAnalysisController.GroupCodes.Keys
                .Select(g => new BestPracticeTreeNode(new BestPracticeTreeItemModel {Group = g, Kind = BestPracticeTreeItemKind.GroupRow }))
                .ToList()
                .OrderBy(x => x.Object.Code);

            bestPracticeTreeNodes.ForEach(g =>
            {
                // Codes in a group are added in ascending order. Each code is read from
                // CodeDescriptions and DocumentationUrls by indexer with no fallback.
                this.staticCodeAnalysisController.GroupCodes[g.Object.Group].OrderBy(code => code).ForEach((code, i) =>
                {
                    var model = new BestPracticeTreeItemModel
                    {
                        Code = code, 
                        Label = this.staticCodeAnalysisController.CodeDescriptions[code],
                        DocumentationUrl = this.staticCodeAnalysisController.DocumentationUrls[code],
                        Group = g.Object.Group,
                        IsEnabled = !disabledBestPracticesSet.Contains(code)
                    };
                    g.Add(new BestPracticeTreeNode(model));
                });
            });

            return bestPracticeTreeNodes;
        }

        private IEnumerable<StaticCodeAnalysisProjectModelTreeNode> CreateTreeNodes()
        {
            // Only ModuleCategory.User modules are listed, sorted by name; the Select is lazy and
            // runs when the constructor calls ToList.
            var modules = project.GetModules(ModuleCategory.User);
            return modules.OrderBy(m => m.Name).Select(CreateModuleWithChildren);
            
        }

        private StaticCodeAnalysisProjectModelTreeNode CreateModuleWithChildren(IModule module)
        {
            var moduleID = module.ID;

            var moduleNode =
                CreateStaticAssistTreeNode(
                    module.Name, 
                    moduleID, 
                    TypeOfElement.Module,
                    !this.suppressionIds.Contains(moduleID));

            var domainModelNode = CreateDomainModelsTreeNode(module);
            var microflowsRootNode = CreateMicroflowsTreeNode(module);
            var pagesRootNode = CreatePagesTreeNode(module);
            
            // Every module node gets exactly three children, in this order: domain model,
            // microflows, pages.
            moduleNode.AddRange(new Zenranix.Modeler.Controls.Tree.INode<StaticCodeAnalysisProjectModelTreeItemModel>[] { domainModelNode, microflowsRootNode, pagesRootNode });
            return moduleNode;
        }

        private StaticCodeAnalysisProjectModelTreeNode CreateDomainModelsTreeNode(IModule module)
        {
            // The domain model node uses the domain model's own ID, so it can be suppressed apart
            // from its module.
            var dmID = module.DomainModel.ID;
            return CreateStaticAssistTreeNode(
                "Domain Model",
                dmID, 
                TypeOfElement.DomainModel,
                !this.suppressionIds.Contains(dmID));
        }
        
        private StaticCodeAnalysisProjectModelTreeNode CreateMicroflowsTreeNode(IModule module)
        {
            // The microflows root has no model element of its own, so its Guid comes from
            // CreateRootGuidFor.
            var microflowsRootID = this.CreateRootGuidFor(module, "microflows_root");
            var microflowsRoot =
                CreateStaticAssistTreeNode(
                    "Microflows", 
                    microflowsRootID, 
                    TypeOfElement.MicroflowsRoot,
                    !this.suppressionIds.Contains(microflowsRootID));

            // Keeps only the documents that are microflows, sorted by name, and makes one leaf
            // node per microflow, each enabled unless its own ID is suppressed.
            var microflows = module
                .GetDocuments(true, false)
                .OfType<Zenranix.Modeler.Microflows.IMicroflow>()
                .OrderBy(m => m.Name)
                .ToList()
                .Select(m => CreateStaticAssistTreeNode(
                    m.Name, 
                    m.ID, 
                    TypeOfElement.Microflow,
                    !this.suppressionIds.Contains(m.ID)));
            microflowsRoot.AddRange(microflows);
            return microflowsRoot;
        }

        private StaticCodeAnalysisProjectModelTreeNode CreatePagesTreeNode(IModule module)
        {
            var pagesRootID = this.CreateRootGuidFor(module, "pages_root");
            var pagesRoot =
                CreateStaticAssistTreeNode(
                    "Pages", 
                    pagesRootID, 
                    TypeOfElement.PagesRoot,
                    !this.suppressionIds.Contains(pagesRootID));

            // Same as the microflows branch, but for Page documents under the pages root.
            var pages = module
                .GetDocuments(true, false)
                .OfType<Zenranix.Modeler.WebUI.Forms.Documents.Pages.Page>()
                .OrderBy(p => p.Name)
                .ToList()
                .Select(p => CreateStaticAssistTreeNode(
                    p.Name, 
                    p.ID, 
                    TypeOfElement.Page,
                    !this.suppressionIds.Contains(p.ID)));
            pagesRoot.AddRange(pages);
            return pagesRoot;
        }

        private static StaticCodeAnalysisProjectModelTreeNode CreateStaticAssistTreeNode(string label, Guid guid, TypeOfElement typeOfElement, bool isEnabled)
        {
            return new StaticCodeAnalysisProjectModelTreeNode(new StaticCodeAnalysisProjectModelTreeItemModel
            {
                Label = label,
                TypeOfElement = typeOfElement,
                Guid = guid,
                IsEnabled = isEnabled
            });
        }

        /// <summary>
        /// The module name and root are joined with a hyphen: module Orders with "pages_root" gives
        /// "Orders-pages_root", which GuidUtil.Create combines with the project ID.
        /// </summary>
        private Guid CreateRootGuidFor(IModule module, string root)
        {
            return GuidUtil.Create(this.project.ID, module.Name + "-" + root);
        }
    }
}
