/*
 * Shows a dialog listing the modules of the user role's project, each with its module roles as
 * checkable children, and edits the caller's list of module role identifiers in place. The tree is
 * built once in the constructor. A role starts checked when some identifier in the list resolves
 * to it for this user role. On OK the list is cleared and refilled from the checked role leaves,
 * so identifiers that no longer resolve are dropped; OnShown reports them first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Projects.Security
{
    public class ModuleRoleSelectorForm : DefaultFormSpec
    {
        private readonly IUserRoleInternal userRole;
        /// <summary>
        /// The caller's own list instance: read for the initial check marks and overwritten by
        /// OnOKPressed, so the caller sees the result without a return value.
        /// </summary>
        private readonly List<ModuleRoleIdentifier> moduleRoleIds;
        /// <summary>
        /// Top-level nodes in display order; group nodes hold modules and module nodes hold their
        /// role nodes.
        /// </summary>
        private readonly IList<CheckableTreeNode> nodes;

        internal ModuleRoleSelectorForm(IUserRoleInternal userRole, List<ModuleRoleIdentifier> moduleRoleIds)
        {
            this.userRole = userRole;
            this.moduleRoleIds = moduleRoleIds;
            nodes = new List<CheckableTreeNode>();
            InitTree();
        }

        public override LocalizableString Title => "Select Module Roles";

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            // The getter's first node always exists because InitTree always adds the system module
            // node; the setter ignores selection, since the result is read from check states on
            // OK.
            grp.AddTable(0).AddColumn(ColumnWidth.AutoExpand)
                .AddTree<object, CheckboxIconTextTreeItemViewModel>(
                    "Module Roles",
                    GetColumns,
                    () => GetNodes())
                .AlternateRootNodeBackgroundColor(true)
                .Get(() => nodes.First())
                .Set(val => { })
                .Height(500)
                .SetResizable(true);
        }

        private IEnumerable<CheckableTreeNode> GetNodes() => nodes;

        private static IEnumerable<ITreeColumn> GetColumns()
        {
            yield return new CheckBoxIconTextTreeColumn("Checked", "Icon", "Label");
        }

        private void InitTree()
        {
            IProject project = userRole.GetProject();

            // The call order fixes the top-level order: marketplace group, system module, add-ons
            // group, then the remaining modules.
            AddAppStoreModuleNodes(project);
            AddSystemModuleNode(project);
            AddProtectedModuleNodes(project);
            AddUserModuleNodes(project);
        }

        private void AddUserModuleNodes(IProject project)
        {
            IEnumerable<CheckableTreeNode> moduleNodes =
                project
                    .GetOrderedModules(ModuleTypeFilter.RegularModule, AppStoreModuleFilter.NoAppStoreModules)
                    .Select(m => GetModuleNode(m, EtoIcons.Module));

            nodes.AddRange(moduleNodes);
        }

        private void AddAppStoreModuleNodes(IProject project)
        {
            List<CheckableTreeNode> appStoreModuleNodes =
                project
                    .GetOrderedModules(ModuleTypeFilter.RegularModule, AppStoreModuleFilter.OnlyAppStoreModules)
                    .Select(m => GetModuleNode(m, EtoIcons.ModuleImported))
                    .ToList();

            // The group node is added only when it has at least one module, so an empty group
            // never appears.
            if (appStoreModuleNodes.Any())
            {
                var appStoreRootNode = new CheckableTreeNode(new object(), "Marketplace modules", EtoIcons.ModuleImported);
                appStoreRootNode.AddRange(appStoreModuleNodes);
                nodes.Add(appStoreRootNode);
            }
        }

        private void AddSystemModuleNode(IProject project)
        {
            CheckableTreeNode systemModuleNode = GetModuleNode(project.GetSystemModule(), EtoIcons.Module);
            nodes.Add(systemModuleNode);
        }

        private void AddProtectedModuleNodes(IProject project)
        {
            CheckableTreeNode[] contentModuleNodes =
                project
                    .GetOrderedModules(ModuleTypeFilter.ProtectedModule, AppStoreModuleFilter.All)
                    .Select(p => GetModuleNode(p, EtoIcons.Module))
                    .ToArray();

            if (contentModuleNodes.Any())
            {
                var contentModuleRootNode = new CheckableTreeNode(new object(), "Add-ons", EtoIcons.Module);
                contentModuleRootNode.AddRange(contentModuleNodes);
                nodes.Add(contentModuleRootNode);
            }
        }

        private CheckableTreeNode GetModuleNode(IModule module, Image icon)
        {
            var securityItemNodes = new List<CheckableTreeNode>();

            // A module with no roles gets a node without children, which AddModuleRoleID treats as
            // a leaf but skips because its object is not a ModuleRole.
            foreach (ModuleRole moduleRole in module.ModuleSecurity.ModuleRolesSorted)
            {
                var moduleRoleNode = new CheckableTreeNode(moduleRole, moduleRole.Name, EtoIcons.User);
                securityItemNodes.Add(moduleRoleNode);

                // The static Equals is used, so an identifier that resolves to null matches no
                // role.
                if (moduleRoleIds.Any(id => Equals(id.Resolve(userRole), moduleRole)))
                {
                    moduleRoleNode.CheckState = true;
                }
            }

            var moduleNode = new CheckableTreeNode(module, module.Name, icon);
            moduleNode.AddRange(securityItemNodes);
            return moduleNode;
        }

        public override bool OnOKPressed()
        {
            // Clearing first leaves exactly the checked roles; unresolved identifiers have no node
            // and are not re-added.
            moduleRoleIds.Clear();
            foreach (CheckableTreeNode node in nodes)
            {
                AddModuleRoleID(node);
            }

            return true;
        }

        private void AddModuleRoleID(CheckableTreeNode checkableNode)
        {
            // Recurses through group and module nodes; only checked leaves carrying a ModuleRole
            // add an identifier, so group roots, whose object is a plain object, add nothing.
            if (checkableNode.HasChildren(false))
            {
                foreach (INode n in checkableNode.GetChildren())
                {
                    AddModuleRoleID((CheckableTreeNode) n);
                }
            }
            else if (checkableNode.IsChecked && checkableNode.Object is ModuleRole moduleRole)
            {
                moduleRoleIds.Add(moduleRole.Identifier);
            }
        }

        public override void OnShown(IUIFrameworkForm form)
        {
            base.OnShown(form);
            // Runs when the dialog opens, before OK, so it lists identifiers that resolve to null
            // without changing the list.
            var obsoleteModuleRoleIds = moduleRoleIds.Where(moduleRoleId => moduleRoleId.Resolve(userRole) == null).ToList();
            if (obsoleteModuleRoleIds.Count <= 0) return;

            LocalizableString infoIntroduction = "The following module roles no longer exist and have been automatically removed from this user role:";
            infoIntroduction = infoIntroduction.Concat(Environment.NewLine);
            foreach (ModuleRoleIdentifier obsoleteModuleRoleId in obsoleteModuleRoleIds)
            {
                infoIntroduction = infoIntroduction.Concat(Environment.NewLine, obsoleteModuleRoleId);
            }

            DialogsServiceLocator.ObsoleteInstance.Info(infoIntroduction);
        }
    }
}
