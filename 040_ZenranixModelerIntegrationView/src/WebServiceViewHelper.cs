/*
 * Creates a preconfigured TreeViewAdv whose nodes show an icon bound to each item's Image property
 * and read-only, searchable text bound to Name. Left double-clicks select the node and then invoke
 * the supplied callback.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;

namespace Zenranix.Modeler.Integration.View
{
	public static class WebServiceViewHelper
	{
		public static TreeViewAdv GetTreeViewAdv(Action onDoubleClick) 
		{
			var trvOperations = new Aga.Controls.Tree.TreeViewAdv()
			{
				BackColor = System.Drawing.SystemColors.Window,
				DefaultToolTipProvider = null,
				DragDropMarkColor = System.Drawing.Color.Black,
				LineColor = System.Drawing.SystemColors.ControlDark,
				Location = new System.Drawing.Point(6, 6),
				Name = "trvOperations",
				NodeControls = {
					GetNodeIcon(),
					GetNodeName()
				},
				SelectedNode = null,
				Size = new System.Drawing.Size(280, 405),
				TabIndex = 0,
				Text = "trvOperations",
			};
			trvOperations.NodeMouseDoubleClick += (s, e) => 
			{
				// Other buttons are ignored. Selecting first lets the callback read the
				// double-clicked node as the current selection.
				if (e.Button != MouseButtons.Left) return;

				e.Node.IsSelected = true;
				onDoubleClick();
			};
			trvOperations.Click += (s, e) => 
			{
			};

			return trvOperations;
		}

		private static NodeIcon GetNodeIcon() 
		{
			// Icons are drawn at a fixed 16 by 16 size.
			return new NodeIcon()
			{
				FixedSize = new System.Drawing.Size(16, 16),
				DataPropertyName = "Image",
				LeftMargin = 1,
				ParentColumn = null
			};
		}

		private static NodeTextBox GetNodeName() 
		{
			// Editing is off, typing jumps to matching names, and long names are cut with an
			// ellipsis.
			return new NodeTextBox()
			{
				DataPropertyName = "Name",
				EditEnabled = false,
				IncrementalSearchEnabled = true,
				LeftMargin = 3,
				ParentColumn = null,
				Trimming = System.Drawing.StringTrimming.EllipsisCharacter
			};
		}
	}
}
