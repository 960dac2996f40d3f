/*
 * Base for project-explorer tree nodes, each wrapping a storage unit. The constructor computes the
 * node's own version-control status from the tree info and an inherited status from its
 * already-built children, so trees are built bottom-up. It then sets the status pre-icons and adds
 * the children. Subclasses supply rename, delete and drop behaviour; shared helpers build the
 * version-control context menu and the rename dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.GUI;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Utility.Trees.Node;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Status;
using Wintellect.PowerCollections;
using Control = System.Windows.Forms.Control;
using Zenranix.Modeler.VersionControl.Api.Status;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
    public abstract class ProjectExplorerNode: Node
    {
        protected readonly IExplorerOperations explorerOperations;
        private readonly ProjectExplorerTreeInfo info;
        /// <summary>
        /// Both statuses are fixed at construction and are read by the parent's GetInheritedStatus.
        /// </summary>
        private readonly ProjectStatusKind status;
        private readonly InheritedStatus inheritedStatus;
        
        public abstract void Rename();
        public abstract void Delete(IEnumerable<INamedDocument> selectedDocuments);
        public abstract bool CanDelete();

        protected ProjectExplorerNode(IExplorerOperations explorerOperations, IStorageUnit unit, string label, Image icon, bool isDraggable, IList<ProjectExplorerNode> children, ProjectExplorerTreeInfo info, Eto.Drawing.Image etoIcon = null, bool allowPreIcon = true)
            : base(unit, label, icon, isDraggable, false, null, false, etoIcon, null)
        {
            this.explorerOperations = explorerOperations;
            this.info = info;

            status = GetProjectStatusKind(unit, info);
            // The children must already be constructed here, since their statuses feed this node's
            // inherited status.
            inheritedStatus = GetInheritedStatus(children);

            UpdatePreIcon(info, allowPreIcon);

            AddRange(children);
        }

        protected static InheritedStatus GetInheritedStatus(IList<ProjectExplorerNode> children)
        {
            // Conflict outranks change, relying on the enums' ordering. Any child at or above
            // Conflict, in its own or inherited status, gives Conflict; otherwise any child above
            // Normal gives Change. Example: one conflicted child and one changed child give
            // Conflict. An empty child list gives Normal.
            if (children.Any(c => c.status >= ProjectStatusKind.Conflict || c.inheritedStatus >= InheritedStatus.Conflict))
            {
                return InheritedStatus.Conflict;
            }
            if (children.Any(c => c.status > ProjectStatusKind.Normal || c.inheritedStatus > InheritedStatus.Normal))
            {
                return InheritedStatus.Change;
            }

            return InheritedStatus.Normal;
        }

        private static ProjectStatusKind GetProjectStatusKind(IStorageUnit unit, ProjectExplorerTreeInfo info)
        {
            // In an unversioned project every unit shows as Normal; otherwise the highest status
            // among the unit's status items is used.
            if (!info.IsVersioned)
            {
                return ProjectStatusKind.Normal;
            }
            return unit.GetMaxStatus(info.StatusItems);
        }

        /// <summary>
        /// Null when the wrapped object is not a storage unit.
        /// </summary>
        internal IStorageUnit Unit => Object as IStorageUnit;

        public virtual void NodeActivated()
        {
        }

        public virtual IFolder GetDropTarget()
        {
            // The default null makes ProjectExplorerControl refuse any drop onto this node.
            return null;
        }

        protected void CollectVersionControlContextMenu(IList<MenuItemModel> items)
        {
            // Units in the project's system module get no version-control entries.
            if (info.Project.MySystemModule.ContainsUnit(Unit))
            {
                return;
            }

            ContextMenuGenerator.EnsureSeparator(items);
            // History and revert are shown but disabled when the project is unversioned or several
            // documents are selected; revert also needs a modified status item under this unit's
            // ID.
            items.Add(new ActionMenuItemModel("Show history", () => DIContainer.ServiceLocator.Resolve<IVersionControlForms>().ShowHistoryForm(Unit, info.IsSprintrProject), null, null, Keys.None, info.IsVersioned && !explorerOperations.ProjectExplorerManager.MultipleDocumentsSelected));
            items.Add(new ActionMenuItemModel(Resources.RevertChangeButtonText, () => explorerOperations.RevertChangedDocument(Unit), null, null, Keys.None, info.IsVersioned && !explorerOperations.ProjectExplorerManager.MultipleDocumentsSelected && info.StatusItems[Unit.ID].Any(i => i is ModifiedStatusItem)));
        }

        protected static void ShowRenameDialog(INamedObject subject, Func<string, bool> rename)
        {
            // The dialog is disposed when the modal call returns; the rename delegate is passed to
            // CheckName.
            using (var renameDialog = new NameEditorForm("Rename", subject.Name))
            {
                renameDialog.CheckName(rename).ShowDialog();
            }
        }

        private void UpdatePreIcon(ProjectExplorerTreeInfo treeInfo, bool allowPreIcon)
        {
            // Status icons appear only when the subclass allows them and the project is versioned;
            // the Eto icon also reflects the inherited status of descendants.
            var showStatus = allowPreIcon && treeInfo.IsVersioned;
            PreIcon = showStatus ? status.GetIcon() : null;
            EtoPreIcon = showStatus ? status.GetEtoIcon(inheritedStatus) : null;
        }
    }
}
