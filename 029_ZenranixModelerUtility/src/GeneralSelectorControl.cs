/*
 * Hosts a tree that fills the control and lets callers pick an object from it. Init sets line
 * display and root sorting, builds the tree from the given nodes, applies the initial selection
 * and expansion, and stores a predicate limiting selectable objects to type T. Changes of the
 * tree's selection are passed on as SelectionChanged. Activating a node raises SelectionMade only
 * when its object passes IsSelectable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Utility.Trees;

namespace Zenranix.Modeler.Utility
{
	public class GeneralSelectorControl : UserControl
	{
		/// <summary>
		/// Null until Init runs; IsSelectable then accepts any non-null object.
		/// </summary>
		private Func<object, bool> selectable;
		private IContainer components;
		private Trees.Tree tree;

		/// <summary>
		/// The empty default handlers let both events be raised without a null check.
		/// </summary>
		public event Action<object> SelectionChanged = delegate { };
		public event Action<object> SelectionMade = delegate { };

		public GeneralSelectorControl()
		{
			InitializeComponent();
		}

		public void Init<T>(IEnumerable<INode> nodes, bool sortRoot = false, object initialSelection = null, Func<T, bool> _selectable = null, bool expandFirstLevel = false, IEnumerable<object> expandNodesOf = null, bool showTreeLines = true)
		{
			tree.ShowLines = showTreeLines;
			tree.RootIsSorted = sortRoot;
			tree.BuildTree(nodes);
			// The initial selection is applied without checking IsSelectable.
			tree.SelectedObject = initialSelection;
			tree.ExpandNodeOf(initialSelection);
			if (_selectable == null)
				selectable = o => o is T;
			else
				selectable = o => o is T && _selectable((T)o);
			if (expandFirstLevel)
				ExpandFirstLevel();

			if (expandNodesOf != null)
				foreach (var item in expandNodesOf)
					ExpandNodeOf(item);
		}

		private void TreeOnSelectionChanged(object _selection)
		{
			SelectionChanged(_selection);
		}

		public List<object> SelectionPath => tree.GetSelectedNodePath().Select(node => node.Object).ToList();

		public object SelectedObject => tree.SelectedObject;

		private void SelectObject(object selection)
		{
			SelectionMade(selection);
		}

		private void TreeOnObjectDoubleClicked(Trees.Node node)
		{
			var obj = node.Object;
			// Nodes with a null or filtered-out object are ignored on activation.
			if (IsSelectable(obj))
				SelectObject(obj);
		}

		public bool IsSelectable(object obj)
		{
			return obj != null && (selectable == null || selectable(obj));
		}

		private void ExpandNodeOf(object obj)
		{
			tree.ExpandNodeOf(obj);
		}

		private void ExpandFirstLevel()
		{
			tree.ExpandFirstLevel();
		}

		public ReadOnlyList<Trees.Node> GetSelectedNodePath()
		{
			return tree.GetSelectedNodePath();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			tree = new Trees.Tree();
			SuspendLayout();
			tree.Dock = DockStyle.Fill;
			tree.Location = new Point(0, 0);
			tree.Name = "tree";
			tree.Size = new Size(584, 562);
			tree.TabIndex = 0;
			tree.SelectionChanged += TreeOnSelectionChanged;
			tree.NodeActivated += TreeOnObjectDoubleClicked;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(tree);
			Name = "GeneralSelectorControl";
			Size = new Size(584, 562);
			ResumeLayout(false);
		}
	}
}
