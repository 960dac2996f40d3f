/*
 * Shows catalog search results as a one-column tree of cards over the view model's tree model.
 * Dragging a selected entity node starts a copy drag that carries a CatalogDomainModelOperation
 * built for that entity, so dropping it on a domain model creates the entity there. Activating a
 * node opens its URL. The drag-drop helper and dialog services are kept only to start that drag
 * and build the operation.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
    public class CatalogSearchResultTree : Tree<object>
    {
        private readonly CatalogViewModel viewModel;
        private readonly IDragDropHelper dragDropHelper;
        private readonly IDialogManager dialogManager;
        private readonly IDialogs dialogs;

        public CatalogSearchResultTree(CatalogViewModel viewModel, IDragDropHelper dragDropHelper, IDialogManager dialogManager, IDialogs dialogs)
            : base(viewModel.TreeViewModel)
        {
            this.viewModel = viewModel;
            this.dragDropHelper = dragDropHelper;
            this.dialogManager = dialogManager;
            this.dialogs = dialogs;

            // The handler is attached to the view model's tree model, so activation events reach
            // this tree through that shared object.
            viewModel.TreeViewModel.Activated += TreeActivated;
            BeginDragDrop += OnBeginDragDrop;
            TreeControl.Style = "TreeCardStyle";
        }

        protected override IEnumerable<GridColumn> GetColumns()
        {
            // The single auto-sized column uses a card cell, so every row is drawn by
            // CatalogSearchResultCell.
            yield return new GridColumn{ DataCell = new CatalogSearchResultCell(), AutoSize = true};
        }

        private void OnBeginDragDrop(object sender, TreeMouseEventArgs<object> e)
        {
            // Only a selected CatalogEntityNode starts a drag; any other selection, or none,
            // starts nothing.
            var node = viewModel.TreeViewModel.SelectedNode as CatalogEntityNode;
            if (node != null)
            {
                var source = new CatalogDomainModelOperation(viewModel.CatalogEntitiesSource(node.Entity), dialogManager, dialogs);
                dragDropHelper.StartDragDrop(this, source, DragEffects.Copy);
            }
        }

        private void TreeActivated(IEnumerable<INode<object>> nodes)
        {
            // The first activated node is cast directly, so it must be a CatalogSearchResultNode;
            // an empty set gives null and nothing opens.
            var node = (CatalogSearchResultNode) nodes.FirstOrDefault();
            node?.OpenUrl();
        }
    }
}
