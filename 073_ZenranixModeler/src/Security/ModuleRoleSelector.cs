/*
 * A dialog that lets the user pick module roles for a user role from a checkbox tree of modules
 * and their roles. The caller's identifier list is both input and output: InitTree checks each
 * role node whose identifier appears in it, and OK clears the list and refills it from the checked
 * role leaves. Checking a node cascades down to its descendants, and FixModuleCheckmarks then
 * recomputes every parent as checked only when all its children are. On Shown, identifiers that no
 * longer resolve are listed to the user; they have no node, so the rebuild on OK leaves them out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
    internal partial class ModuleRoleSelector : ModelerForm
    {
        private readonly IUserRoleInternal userRole;
        /// <summary>
        /// This list is owned by the caller and is changed in place only by OK, so Cancel leaves it
        /// as it was.
        /// </summary>
        private readonly List<ModuleRoleIdentifier> moduleRoleIds;

        public ModuleRoleSelector(IUserRoleInternal userRole, List<ModuleRoleIdentifier> moduleRoleIds)
        {
            this.userRole = userRole;
            this.moduleRoleIds = moduleRoleIds;
            
            // InitializeComponent must run first because InitTree uses trvModuleRoles, which it
            // creates.
            InitializeComponent();
            InitTree();
        }

        private void InitTree()
        {
            var project = userRole.GetProject();

            var il = new ImageList();
            // Image indices are fixed by this order: 0 is a module, 1 is an imported module or the
            // marketplace folder, and 2 is a role. GetModuleNode and the folder node depend on
            // these numbers.
            il.Images.Add(ImageRegistry.Get(typeof(Module)));
            il.Images.Add(Icons.ModuleImported);
            il.Images.Add(ImageRegistry.Get(typeof(ModuleRole)));
            trvModuleRoles.ImageList = il;
            trvModuleRoles.CheckBoxes = true;

            var modules = project.GetModules(ModuleCategory.SystemAndAppStoreAndUser);

            List<IModule> appStoreModules = modules.Where(m => m.FromAppStore).ToList();
            // OrderBy(!IsSystemModule) sorts false before true, so system modules come first, and
            // SortIndex orders them within each group.
            List<IModule> localModules = modules.Except(appStoreModules).OrderBy(m => !m.IsSystemModule).ThenBy(m => m.SortIndex).ToList();

            // The folder only appears when marketplace modules exist. When it does, the tree holds
            // folder, module and role levels, so the recursive methods below cannot assume a fixed
            // depth.
            if (appStoreModules.Any())
            {
                var appStoreModuleNodes = appStoreModules.Select(m => GetModuleNode(m, 1));
                var appStoreFolderNode = new TreeNode("Marketplace modules", 1, 1, appStoreModuleNodes.ToArray());
                trvModuleRoles.Nodes.Add(appStoreFolderNode);
            }

            var moduleNodes = localModules.Select(m => GetModuleNode(m, 0));
            
            trvModuleRoles.Nodes.AddRange(moduleNodes.ToArray());

            // Only role nodes were checked so far, and this derives the module and folder marks
            // from them.
            FixModuleCheckmarks();
            trvModuleRoles.ExpandAll();
        }

        private TreeNode GetModuleNode(IModule module, int imageIndex)
        {
            var roleNodes = new List<TreeNode>();
            foreach (var role in module.ModuleSecurity.ModuleRolesSorted)
            {
                var roleNode = new TreeNode(role.Name, 2, 2) { Tag = role };
                roleNodes.Add(roleNode);
                // Each stored identifier is resolved through the user role and compared with this
                // role. An identifier that no longer resolves checks nothing.
                if (moduleRoleIds.Any(id => object.Equals(IdentifierUtil.Resolve<ModuleRole>(id, userRole), role)))
                {
                    roleNode.Checked = true;
                }
            }

            return new TreeNode(module.Name, imageIndex, imageIndex, roleNodes.ToArray()) { Tag = module };
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            moduleRoleIds.Clear();
            foreach (TreeNode n in trvModuleRoles.Nodes)
            {
                AddModuleRoleID(n);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void AddModuleRoleID(TreeNode moduleRoleNode)
        {
            // Leaves are role nodes or modules without roles. A module leaf carries an IModule
            // tag, so the type test skips it.
            if (moduleRoleNode.Nodes.Count == 0)
            {
                if (moduleRoleNode.Checked && moduleRoleNode.Tag is ModuleRole)
                {
                    moduleRoleIds.Add(((ModuleRole)moduleRoleNode.Tag).Identifier);
                }
                return;
            }
            foreach (TreeNode c in moduleRoleNode.Nodes)
            {
                AddModuleRoleID(c);
            }
        }

        private void trvModuleRoles_AfterCheck(object sender, TreeViewEventArgs e)
        {
            trvModuleRoles.BeginUpdate();
            // Detaching the handler stops each child's Checked change from firing this handler
            // again. BeginUpdate avoids a repaint for every change.
            trvModuleRoles.AfterCheck -= trvModuleRoles_AfterCheck;
            CheckAllSubNodes(e.Node);
            trvModuleRoles.AfterCheck += trvModuleRoles_AfterCheck;
            // After the cascade goes down, the parent marks are recomputed upward. For example,
            // unchecking one role unchecks its module and the marketplace folder.
            FixModuleCheckmarks();
            trvModuleRoles.EndUpdate();
        }

        private void CheckAllSubNodes(TreeNode rootNode)
        {
            foreach (TreeNode node in rootNode.Nodes)
            {
                node.Checked = rootNode.Checked;
                CheckAllSubNodes(node);
            }
        }

        private void FixModuleCheckmarks()
        {
            // Setting a parent's Checked would otherwise fire the cascade and overwrite its
            // children's marks.
            trvModuleRoles.AfterCheck -= trvModuleRoles_AfterCheck;
            foreach (TreeNode n in trvModuleRoles.Nodes)
            {
                UpdateCheckmarks(n);
            }
            trvModuleRoles.AfterCheck += trvModuleRoles_AfterCheck;
        }

        private void UpdateCheckmarks(TreeNode rootNode)
        {
            if (rootNode.Nodes.Count == 0)
            {
                return;
            }
            foreach (TreeNode node in rootNode.Nodes)
            {
                UpdateCheckmarks(node);
            }
            // Children are updated before their parent, so nested levels are already correct. For
            // example, roles A checked and B unchecked leave the module unchecked.
            rootNode.Checked = rootNode.Nodes.Cast<TreeNode>().All(node => node.Checked);
        }

        private void ModuleRoleSelectorOnShown(object sender, EventArgs e)
        {
            var missingModuleRoles = new List<ModuleRoleIdentifier>();

            foreach (var id in moduleRoleIds)
            {
                if (IdentifierUtil.Resolve<ModuleRole>(id, userRole) == null)
                {
                    missingModuleRoles.Add(id);
                }
            }

            if (missingModuleRoles.Count > 0)
            {
                var infoMessage = "The following module roles no longer exist and have been automatically removed from this user role:";
                infoMessage += Environment.NewLine;

                foreach (var missingModuleRole in missingModuleRoles)
                {
                    // Each identifier is shown through its string conversion.
                    infoMessage += Environment.NewLine + missingModuleRole;
                }
                
                Utility.Dialogs.Info(infoMessage);
            }
        }
    }
}
