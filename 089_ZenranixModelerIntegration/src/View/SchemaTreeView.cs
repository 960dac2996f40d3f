/*
 * Exposes a SchemaTreeViewModel to a TreeViewAdv control as a tree model and keeps expansion state
 * in step in both directions. GetChildren wraps view-model nodes in SchemaNodeView objects that
 * are rebuilt on every request, and wrappers compare equal by Name and Namespace rather than by
 * reference. The control's Expanding and Collapsing events write IsExpanded into the view model.
 * Each wrapper listens to its view model's OnSetIsExpanded and calls SetIsExpanded, which expands
 * the matching control node without reloading the tree.
 */
using System.Collections;
using System.Collections.Generic;
using Aga.Controls.Tree;
using Zenranix.Modeler.Utility;
using System;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.View
{
	public class SchemaTreeView : TreeModelBase
	{
		private readonly SchemaTreeViewModel schemaTreeViewModel;
		private readonly TreeViewAdv treeViewAdv;

		public SchemaTreeView(SchemaTreeViewModel schemaTreeViewModel, TreeViewAdv treeViewAdv)
		{
			this.schemaTreeViewModel = schemaTreeViewModel;
			this.treeViewAdv = treeViewAdv;
			this.treeViewAdv.Expanding += treeViewAdv_Expanding;
			this.treeViewAdv.Collapsing += treeViewAdv_Collapsing;
		}

		/// <summary>
		/// Events on nodes whose tag is not a SchemaNodeView are ignored.
		/// </summary>
		private void treeViewAdv_Collapsing(object sender, TreeViewAdvEventArgs e)
		{
			SchemaNodeView schemaNodeView = e.Node.Tag as SchemaNodeView;
			if (schemaNodeView == null)
			{
				return;
			}
			schemaNodeView.IsExpanded = false;
		}

		public void SetIsExpanded(SchemaNodeView schemaNodeView, bool value)
		{
			// using this.treeViewAgv.IsExpanded reloads the whole tree and is thus way too expensive
			// also, by not reloading the whole tree, we keep colors that were highlighted.
			// 
			// The root node is not part of the tree, so isn't found by TreeViewAgv.FindNodeByTag
			TreeNodeAdv node = treeViewAdv.FindNodeByTag(schemaNodeView);
			treeViewAdv.SetIsExpanded(node, value, true);
		}

		private void treeViewAdv_Expanding(object sender, TreeViewAdvEventArgs e)
		{
			SchemaNodeView schemaNodeView = e.Node.Tag as SchemaNodeView;
			if (schemaNodeView == null)
			{
				return;
			}
			schemaNodeView.IsExpanded = true;
		}

		public override IEnumerable GetChildren(TreePath treePath)
		{
			// An empty path means the top level, built from the view model's children. Deeper
			// levels come from the last node's wrapper.
			if (treePath.IsEmpty())
			{
				List<SchemaNodeView> nodes = new List<SchemaNodeView>();
				foreach (var schemaNodeViewModel in schemaTreeViewModel.Children)
				{
					SchemaNodeView schemaNodeView = new SchemaNodeView(this, schemaNodeViewModel);
					nodes.Add(schemaNodeView);
				}
				return nodes;
			}
			return ((SchemaNodeView) treePath.LastNode).Children;
		}

		public override bool IsLeaf(TreePath treePath)
		{
			return ((SchemaNodeView)treePath.LastNode).IsLeaf();
		}

		public void ExpandAll(bool compareElements)
		{
			// Works on the view model rather than calling the control directly.
			schemaTreeViewModel.RootNode.ExpandRecursively(compareElements);
		}
	}

	/// <summary>
	/// A wrapper that the control uses as a node tag and that passes its properties through to one
	/// SchemaNodeViewModel.
	/// </summary>
	public class SchemaNodeView
	{
		private readonly SchemaTreeView schemaTreeView;
		private readonly SchemaNodeViewModel schemaNodeViewModel;

		public SchemaNodeView(SchemaTreeView schemaTreeView, SchemaNodeViewModel schemaNodeViewModel)
		{
			this.schemaTreeView = schemaTreeView;
			this.schemaNodeViewModel = schemaNodeViewModel;
			// This subscription lets expansion changes made in the view model reach the control.
			this.schemaNodeViewModel.OnSetIsExpanded += SetIsExpanded;
		}

		private void SetIsExpanded(bool value)
		{
			schemaTreeView.SetIsExpanded(this, value);
		}

		public SchemaNodeViewModel SchemaNodeViewModel
		{
			get { return schemaNodeViewModel; }
		}

		/// <summary>
		/// Nothing in this code reads it; like the properties below it, it only passes through to
		/// the view model.
		/// </summary>
		[UsedImplicitly]
		public bool IsChecked
		{
			get { return schemaNodeViewModel.IsChecked; }
			set { schemaNodeViewModel.IsChecked = value; }
		}

		[UsedImplicitly]
		public bool IsExpanded
		{
			get { return schemaNodeViewModel.IsExpanded; }
			// Also set from the control's Expanding and Collapsing handlers.
			set { schemaNodeViewModel.IsExpanded = value; }
		}

		[UsedImplicitly]
		public string Occurrence
		{
			get { return schemaNodeViewModel.Occurrence; }
		}

		[UsedImplicitly]
		public bool Nillable
		{
			get { return schemaNodeViewModel.Nillable; }
		}

		[UsedImplicitly]
		public string Type
		{
			get { return schemaNodeViewModel.Type; }
		}

		[UsedImplicitly]
		public string Namespace
		{
			get { return schemaNodeViewModel.Namespace; }
		}

		[UsedImplicitly]
		public string Name
		{
			get { return schemaNodeViewModel.Name; }
		}

		public bool AreChildrenKnown
		{
			get { return schemaNodeViewModel.AreChildrenKnown; }
		}


		/// <summary>
		/// A new list of new wrappers on every read; wrappers are not cached.
		/// </summary>
		public IEnumerable Children
		{
			get
			{
				List<SchemaNodeView> nodes = new List<SchemaNodeView>();
				foreach (var schemaNodeViewModel in schemaNodeViewModel.Children)
				{
					SchemaNodeView schemaNodeView = new SchemaNodeView(schemaTreeView, schemaNodeViewModel);
					nodes.Add(schemaNodeView);
				}
				return nodes;
			}
		}

		public override bool Equals(System.Object obj)
		{
			SchemaNodeView schemaNodeView = obj as SchemaNodeView;
			if (schemaNodeView == null)
			{
				return false;
			}
			// The static Equals treats two nulls as equal. Two distinct nodes with the same name
			// and namespace also compare equal.
			return Equals(Name, schemaNodeView.Name) &&
			       Equals(Namespace, schemaNodeView.Namespace);
		}

		/// <summary>
		/// Hashes the same two fields Equals compares, so equal wrappers hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			// Name and Namespace may be null here, as in Equals.
			return (Name == null ? 0 : Name.GetHashCode()) ^ (Namespace == null ? 0 : Namespace.GetHashCode());
		}

		public bool IsLeaf()
		{
			return schemaNodeViewModel.IsLeaf();
		}
	}
}
