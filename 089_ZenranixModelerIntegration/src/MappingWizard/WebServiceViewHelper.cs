/*
 * Builds a wizard page for choosing a web service operation, with an operation tree on the left
 * and an HTML description of the selected operation on the right. A shared Pointer<OperationInfo>
 * links the two: tree selection changes write to it and trigger the controller's rebuild, and the
 * browser's update callback reads it to render. GetTreeViewAdv creates the tree with icon and name
 * columns and a left double-click action, and SelectOperation highlights a given operation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.WindowsShell;
using Aga.Controls.Tree.NodeControls;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.MappingWizard
{
	public static class WebServiceViewHelper
	{
		public static void FillColumnSpec(WizardFormSpec controller,
										  TableSpec columnSpec,
										  Pointer<OperationInfo> selectionInfo,
										  Func<TreeViewAdv> getTreeViewAdv)
		{
			ColumnSpec column1 = columnSpec.AddColumn(280, true);
			column1.AddLabel("Select a web service operation.", 0, FontStyle.Regular);
			// The update callback is empty, so a rebuild leaves the tree as it is.
			CollectAdvancedTreeView(controller.RebuildContents, selectionInfo, getTreeViewAdv, delegate { }, column1, 300);

			// A 5-wide column used only as a gap between the two panels.
			columnSpec.AddColumn(5, true);

			var column2 = columnSpec.AddColumn(355, true);
			column2.AddLabel("Web service operation information.", 0, FontStyle.Regular);
			CollectWebControl(selectionInfo.Get, column2, 300);
		}

		public static void CollectAdvancedTreeView(Action raiseChange, Pointer<OperationInfo> ptrSelectionInfo, Func<TreeViewAdv> initTree, Action<TreeViewAdv> updateTree, ColumnSpec selectOperationColumn, int height)
		{

			selectOperationColumn.AddUserControl(
				() =>
				{
					TreeViewAdv tree = initTree.Invoke();
					tree.SelectionChanged += delegate
					{
						// A missing selection, or a node whose tag is not an OperationInfo, stores
						// null. The rebuild is raised only when the stored value actually changes.
						object tag = tree.SelectedNode == null ? null : tree.SelectedNode.Tag;
						if (!object.Equals(tag, ptrSelectionInfo.Get()))
						{
							ptrSelectionInfo.Set(tag as OperationInfo);
							raiseChange();
						}
					};
					return tree;
				},
				updateTree, height: height).Resizable(true);
		}

		public static Zenranix.Modeler.Utility.UIFramework.Specs.ControlSpecs.EditControllers.CustomControlSpec<WebBrowser> CollectWebControl(Func<OperationInfo> getSelectionInfo, IGroup grp, int height)
		{
			return grp.AddUserControl(
								() => new WebBrowser(),
								(WebBrowser browser) =>
								{
									// The HTML is reassigned only when it differs from the current
									// DocumentText, so rebuilds with the same selection do not
									// reload the page. With no selection, the browser goes to
									// about:blank.
									if (getSelectionInfo() != null)
									{
										var info = getSelectionInfo();
										var generator = new OperationHtmlBuilder();
										string html = generator.GetHtmlDescription(info);
										if (browser.DocumentText != html)
										{
											browser.DocumentText = html;
										}

									}
									else 
									{
										browser.Navigate("about:blank");
									}
									
								}, height: height).Resizable(true);
		}


		public static TreeViewAdv GetTreeViewAdv(Action onDoubleClick)
		{
			var treeView = new TreeViewAdv()
			{
				BackColor = SystemColors.Window,
				DefaultToolTipProvider = null,
				DragDropMarkColor = Color.Black,
				LineColor = SystemColors.ControlDark,
				Location = new Point(6, 6),
				Name = "trvOperations",
				NodeControls = { GetNodeIcon(), GetNodeName() },
				SelectedNode = null,
				Size = new Size(280, 405),
				TabIndex = 0,
				Text = "trvOperations"
			};
			treeView.NodeMouseDoubleClick += delegate(object sender, TreeNodeAdvMouseEventArgs e)
			{
				if (e.Button != MouseButtons.Left)
					return;
				// The node is selected before the callback runs, so the SelectionChanged handler
				// has already stored the double-clicked operation.
				e.Node.IsSelected = true;
				onDoubleClick();
			};

			treeView.Click += delegate { };
			return treeView;
		}

		public static void SelectOperation(TreeViewAdv treeView, OperationInfo operation)
		{
			if (operation == null)
				return;

			// An operation with no matching node is silently ignored, as is a null operation.
			TreeNodeAdv node = treeView.FindNodeByTag(operation);
			if (node == null)
				return;

			node.IsSelected = true;
			treeView.EnsureVisible(node);
		}

		static NodeIcon GetNodeIcon()
		{
			// Binds to each node's Image property for the icon.
			return new NodeIcon
			{
				DataPropertyName = "Image",
				LeftMargin = 1,
				ParentColumn = null
			};
		}

		static NodeTextBox GetNodeName()
		{
			// Binds to each node's Name property as read-only text, supports typing to jump to a
			// node, and trims long names with an ellipsis.
			return new NodeTextBox
			{
				DataPropertyName = "Name",
				EditEnabled = false,
				IncrementalSearchEnabled = true,
				LeftMargin = 3,
				ParentColumn = null,
				Trimming = StringTrimming.EllipsisCharacter
			};
		}
	}
}
