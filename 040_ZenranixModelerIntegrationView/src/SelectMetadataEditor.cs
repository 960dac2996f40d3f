/*
 * A dialog spec for choosing which OData metadata entities to import into a consumed service.
 * CreateToolbar and CreateTree build the controls. The toolbar handlers work on the checkedTree
 * and treeView fields, which are filled only when CreateTree runs. When OK is pressed, the
 * metadata is stored on the service. The domain model is then updated from the tree's entity-set
 * nodes inside one undoable update, the new or updated entities are positioned, and the service is
 * saved.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Utility;
using System.Windows.Forms;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using TreeColumn = Aga.Controls.Tree.TreeColumn;
using TreeViewAdv = Aga.Controls.Tree.TreeViewAdv;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View
{
	public class SelectMetadataEditor : DefaultFormSpec
	{
		private readonly ConsumedODataService service;
		private readonly IDialogs dialogs;
		/// <summary>
		/// A certain entity to focus on initially. Will be expanded and, if possible, selected.
		/// </summary>
		private readonly string focusEntity;
		private readonly ODataMetadata metadata;
		private readonly IUpdaterFactory updaterFactory;
		/// <summary>
		/// Holds the check and filter state of the nodes; null until CreateTree runs.
		/// </summary>
		private CheckedTree<MetadataNode> checkedTree;
		/// <summary>
		/// Links checkedTree to the TreeViewAdv that is shown; also null until CreateTree runs.
		/// </summary>
		private CheckedTreeView<MetadataNode, MetadataNodeView> treeView;

		public SelectMetadataEditor(ConsumedODataService service, ODataMetadata metadata, [CanBeNull] string focusEntity, IUpdaterFactory updaterFactory, IDialogs dialogs)
		{
			this.service = service;
			this.metadata = metadata;
			this.focusEntity = focusEntity;
			this.updaterFactory = updaterFactory;
			this.dialogs = dialogs;
		}

		public override string Title
		{
			get { return "Select metadata"; }
		}

		public override string HelpPageName
		{
			get { return "import-odata-metadata"; }
		}

		public override int Width
		{
			get { return 1390; }
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			// The toolbar gets a fixed height of 21 and, unlike the tree below it, is not made
			// resizable.
			grp.AddUserControl(CreateToolbar, null, null, 21);
			// Height is such that this dialog is not scrolled by default
			grp.AddUserControl(CreateTree, null, null, 600).Resizable(true);
		}

		private Control CreateToolbar()
		{
			ToolStripButton btnExpandAll = new ToolStripButton
			{
				ImageTransparentColor = Color.Magenta,
				Image = Icons.ExpandAll,
				Name = "btnExpandAll",
				Size = new Size(64, 19),
				Text = "&Expand all",
			};
			// The lambda reads the treeView field at click time, so it still works even though the
			// toolbar is created before the tree.
			btnExpandAll.Click += (_, __) => treeView.ExpandAll();
			ToolStripButton btnCollapseAll = new ToolStripButton
			{
				ImageTransparentColor = Color.Magenta,
				Image = Icons.CollapseAll,
				Name = "btnCollapseAll",
				Size = new Size(64, 19),
				Text = "&Collapse all",
			};
			btnCollapseAll.Click += (_, __) => treeView.CollapseAll();
			ToolStripButton btnCheckAll = new ToolStripButton
			{
				ImageTransparentColor = Color.Magenta,
				Image = Icons.CheckAll,
				Name = "btnCheckAll",
				Size = new Size(64, 19),
				Text = "&Check all",
			};
			btnCheckAll.Click += (_, __) => CheckAll();
			ToolStripButton btnUncheckAll = new ToolStripButton
			{
				ImageTransparentColor = Color.Magenta,
				Image = Icons.UncheckAll,
				Name = "btnUncheckAll",
				Size = new Size(64, 19),
				Text = "&Uncheck all",
			};
			btnUncheckAll.Click += (_, __) => UncheckAll();
			ToolStripLabel lblFilter = new ToolStripLabel
			{
				Name = "lblFilter",
				Text = "&Filter",
			};
			ToolStripTextBox txtFilter = new ToolStripTextBox
			{
				Name = "txtSearch",
				Size = new Size(300, 31),
			};
			// The filter is re-applied on every keystroke, using the full current text.
			txtFilter.TextChanged += (_, __) => Filter(txtFilter.Text);
			return new ToolStripEx
			{
				Name = "ToolStrip",
				GripStyle = ToolStripGripStyle.Hidden,
				Items =
				{
					btnExpandAll, btnCollapseAll,
					btnCheckAll, btnUncheckAll,
					lblFilter, txtFilter,
				},
			};
		}

		private void Filter(string text)
		{
			checkedTree.Filter(text);
			// After filtering, the view is told that its node structure changed, so it rebuilds
			// the rows it shows.
			treeView.RaiseStructureChanged();
		}

		private void CheckAll()
		{
			Cursor.Current = Cursors.WaitCursor;
			// Only root nodes are touched, and only those not yet checked that allow checking.
			// Nodes that are already checked or refuse the change are skipped.
			checkedTree.RootNodes
				.Where(node => !node.IsChecked && node.CanCheck(null))
				.ForEach(node => node.Check());
			// The view is refreshed once, after all nodes have changed, rather than once per node.
			treeView.RefreshTree();
			Cursor.Current = Cursors.Arrow;
		}

		private void UncheckAll()
		{
			Cursor.Current = Cursors.WaitCursor;
			// The reverse of CheckAll: checked root nodes that allow unchecking are unchecked.
			checkedTree.RootNodes
				.Where(node => node.IsChecked && node.CanUncheck(null))
				.ForEach(node => node.Uncheck());
			treeView.RefreshTree();
			Cursor.Current = Cursors.Arrow;
		}

		private Control CreateTree()
		{
			// A new CheckedTree is built from the metadata each time this runs, replacing the one
			// used by the toolbar handlers.
			this.checkedTree = new CheckedTree<MetadataNode>(metadata.Nodes(service, this.dialogs));
			// When no root node's Name equals focusEntity, nothing is expanded.
			checkedTree.RootNodes.FirstOrDefault(n => n.Name == focusEntity)?.SetIsExpanded(true);
			TreeColumn columnName = new TreeColumn
			{
				Header = "Name (in other system)",
				Width = 260,
			};
			// The project-side name columns are hidden while the service has no entities yet.
			TreeColumn columnLocalName = new TreeColumn
			{
				Header = "Name (in this project)",
				Width = 190,
				IsVisible = service.Entities.Any(),
			};
			TreeColumn columnType = new TreeColumn
			{
				Header = "Type (in other system)",
				Width = 190,
			};
			TreeColumn columnLocalType = new TreeColumn
			{
				Header = "Type (in this project)",
				Width = 190,
			};
			TreeColumn columnAssocName = new TreeColumn
			{
				Header = "Association name (in other system)",
				Width = 260,
			};
			TreeColumn columnLocalAssocName = new TreeColumn
			{
				Header = "Association name (in this project)",
				Width = 260,
				IsVisible = service.Entities.Any(),
			};
			CheckToolTipProvider<MetadataNode, MetadataNodeView> toolTipProvider = new CheckToolTipProvider<MetadataNode, MetadataNodeView>();
			// The check box sits in the name column. Whether it can be edited is decided per row
			// by IsCheckedEnabledValueNeeded.
			NodeTransparencyCheckBox nodeCheckBox = new NodeTransparencyCheckBox
			{
				DataPropertyName = "IsChecked",
				// As defined earlier
				ParentColumn = columnName,
				ToolTipProvider = toolTipProvider,
			};
			nodeCheckBox.IsEditEnabledValueNeeded += IsCheckedEnabledValueNeeded;
			NodeIcon nodeIcon = new NodeIcon
			{
				DataPropertyName = "Image",
				LeftMargin = 1,
				ParentColumn = columnName,
			};
			NodeIcon warningOrErrorControl = new NodeIcon
			{
				DataPropertyName = "WarningOrErrorImage",
				ParentColumn = columnName,
				ToolTipProvider = new SupportToolTipProvider<MetadataNode, MetadataNodeView>(),
			};
			NodeTextBox nameControl = CreateTextBox("Name", columnName);
			NodeTextBox localNameControl = CreateTextBox("LocalName", columnLocalName);
			NodeTextBox typeControl = CreateTextBox("RemoteType", columnType);
			NodeTextBox localTypeControl = CreateTextBox("LocalType", columnLocalType);
			NodeTextBox assocNameControl = CreateTextBox("RemoteAssociationName", columnAssocName);
			NodeTextBox localAssocNameControl = CreateTextBox("LocalAssociationName", columnLocalAssocName);
			TreeViewAdv t = new TreeViewAdv
			{
				Columns =
				{
					columnName, columnLocalName, columnType, columnLocalType, columnAssocName, columnLocalAssocName,
				},
				NodeControls = 
				{
					nodeCheckBox, nodeIcon, warningOrErrorControl, 
					nameControl, localNameControl, typeControl, localTypeControl, assocNameControl, localAssocNameControl,
				},
				UseColumns = true,
				FullRowSelect = true,
				Font = StyleSheet.SmallFont,
				ShowNodeToolTips = true,
			};
			treeView = new CheckedTreeView<MetadataNode, MetadataNodeView>(checkedTree, t);
			// Selects the top-level row whose view Name equals focusEntity. If none matches, the
			// selection is set to null.
			t.SelectedNode = t.Root.Nodes.FirstOrDefault(nv => nv.Tag is MetadataNodeView nodeView && nodeView.Name == focusEntity);
			return t;
		}

		/// <summary>
		/// Cells are read-only, support incremental search by typing, and cut long text with an
		/// ellipsis.
		/// </summary>
		private static NodeTextBox CreateTextBox(string dataPropertyName, TreeColumn parentColumn)
		{
			return new NodeTextBox
			{
				DataPropertyName = dataPropertyName,
				ParentColumn = parentColumn,
				EditEnabled = false,
				IncrementalSearchEnabled = true,
				Trimming = StringTrimming.EllipsisCharacter,
			};
		}

		private static void IsCheckedEnabledValueNeeded(object sender, NodeControlValueEventArgs e)
		{
			// Rows whose Tag is not a checked node view get false, so their check box cannot be
			// toggled.
			e.Value = e.Node.Tag is CheckedNodeView<MetadataNode, MetadataNodeView> nodeView && nodeView.Node.CanSwitchCheckState(null);
		}

		public override bool OnOKPressed()
		{
			if (this.metadata != null)
			{
				// The metadata is stored as its own undoable step, before any entities change.
				UndoManager.JustDo(service, () => service.SetMetadata(this.metadata));
			}

			IDomainModel domainModel = this.service.GetModule().DomainModel;
			IUpdater mirrorUpdater = this.updaterFactory.Create(service.GetProject());
			// Every root node is passed, checked or not. The cast throws InvalidCastException if
			// any root is not an EntitySetNode.
			List<EntitySetNode> nodes = checkedTree.RootNodes.Cast<EntitySetNode>().ToList();
			UndoManager.JustDo(service, () =>
				mirrorUpdater.UpdateDocument(
					domainModel,
					"add entities",
					() =>
					{
						// Update returns the entities it created or changed. Only these are handed
						// to PositionSetter, once as a set and once as a list.
						List<IEntity> newOrUpdatedEntities = metadata.Update(service, nodes).ToList();
						PositionSetter entityPositionSetter = new PositionSetter(domainModel, new HashSet<IEntity>(newOrUpdatedEntities), newOrUpdatedEntities);
						entityPositionSetter.SetPositions();
					}
				));

			this.service.Save();
			// Always returns true once the service is saved.
			return true;
		}
	}
}
