/*
 * Edits an entity structure in a modal dialog: a General tab with an entity picker and a tree of
 * the structure's elements, plus a Documentation tab bound to its documentation text. Picking an
 * entity or the tree's refresh callback reloads the elements and raises a flag. The tree is
 * rebuilt only when the user control's update runs with that flag set, and the flag is then
 * cleared. Commit is refused while no root element exists.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Integration.View;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

// ReSharper disable once CheckNamespace
namespace Zenranix.Modeler.Integration.View
{
    public class EntityStructureEditor : DefaultModalPropertiesSpec
    {
        private readonly EntityStructure entityStructure;
        /// <summary>
        /// Lets UpdateTreeView skip rebuilding the tree on update passes where the elements have
        /// not changed.
        /// </summary>
        private bool isTreeViewUpdateRequired;

        private readonly ElementTreeControl elementTreeControl;
        private IUIFrameworkControl dialogControl;

        public EntityStructureEditor(EntityStructure entityStructure)
        {
            this.entityStructure = entityStructure;
            // Starts true so the first update builds the initial tree.
            isTreeViewUpdateRequired = true;
            this.elementTreeControl = new ElementTreeControl(MappingType.ExportMappingToJson, false, Refresh);
        }
    
        private void Refresh()
        {
            entityStructure.RefreshElements();
            isTreeViewUpdateRequired = true;
            // Unlike SelectEntity, this also rebuilds the dialog contents, so CollectControls must
            // have run first to set dialogControl.
            dialogControl.RebuildContents();
        }

        public override void CollectControls(IGroup grp, IUIFrameworkControl control)
        {
            dialogControl = control;

            var tabControl = grp.AddTabControl();

            var generalTab = tabControl.AddTabPage("General");
            tabControl.AddTabPage("Documentation")
                .AddMultilineTextBox("Documentation")
                .Get(() => entityStructure.Documentation)
                        .Set(v => entityStructure.Documentation = v)
                        .Resizable(true)
                        .ShowLabel(false);

            var sourceGroup = generalTab.AddGroupBox("Source");
            sourceGroup.AddTextBoxAndButton("Entity", "Select...", SelectEntity, helpEnabled: true)
                .Get(() => "" + entityStructure.RootElement?.EntityId);

            var structureGroup = generalTab.AddGroupBox("Structure");
            structureGroup.AddUserControl(() => elementTreeControl, _ => UpdateTreeView(), null, 250)
                .Resizable(true);
        }

        private void SelectEntity()
        {
            var entity = CommonSelectors.SelectEntity(entityStructure.GetModule());

            // A cancelled selection leaves the elements and the flag unchanged.
            if (entity.HasValue)
            {
                entityStructure.RefreshElements(entity.Value);
                isTreeViewUpdateRequired = true;
            }
        }

        private void UpdateTreeView()
        {
            if (!isTreeViewUpdateRequired)
            {
                return;
            }

            var nodes = new List<ElementNode>();
            if (entityStructure.RootElement != null)
            {
                // Only the root is passed in; with no root, the tree is built empty.
                nodes.Add(entityStructure.RootElement.CreateElementNode(false));
            }

            var checkedTree = new CheckedTree<ElementNode>(nodes);

            foreach (var node in checkedTree.RootNodes)
            {
                node.SetIsExpanded(true);
            }

            elementTreeControl.CreateTreeView(checkedTree, MappingType.ExportMappingToJson);

            isTreeViewUpdateRequired = false;
        }

        public override bool BeforeCommit()
        {
            if (entityStructure.RootElement == null)
            {
                // Returning false stops the commit, so a structure without a root element is never
                // saved.
                Dialogs.Error("Please select an entity.");
                return false;
            }

            return base.BeforeCommit();
        }
    }
}
