/*
 * Represents one tree entry. It wraps a model object together with its labels and icons, and holds
 * its child nodes either in an eager list or, after MakeLazy, behind a factory that runs on first
 * access. A null _children field marks a lazy node whose children are not loaded yet. GetChildren
 * and HasChildren(true) fill that field from the Lazy wrapper, and Add refuses to run until then.
 * When IsSorted is set, adds keep the children ordered by label, and every add raises
 * StructureChanged. Equality depends on the runtime type and the wrapped object, not on labels or
 * children.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Tree
{
	[DebuggerDisplay("Node {Label}")]
	public class Node : INode, INode<object>
	{
		/// <summary>
		/// Null only between MakeLazy and the first load; a newly constructed node starts with an
		/// empty list.
		/// </summary>
		[CanBeNull]
		private IList<INode> _children;

		/// <summary>
		/// Set by MakeLazy. IsLazy reports only whether this is set, so it stays true even after
		/// the children are loaded.
		/// </summary>
		protected Func<IList<INode>> _getChildrenOfLazyNode;

		private Lazy<IList<INode>> childrenOfLazyNode;

		/// <summary>
		/// The node this one was copied from by ShallowCopyNode. Calling GetChildren on the copy
		/// also loads this source node's children.
		/// </summary>
		[CanBeNull]
		protected INode _copiedFromNode;

		/// <summary>
		/// Optional probe set by the second MakeLazy overload, which lets HasChildren answer
		/// without running the child factory.
		/// </summary>
		protected Func<bool> _hasChildrenLazyNode;

		/// <summary>
		/// Returns null while lazy children are unloaded, rather than loading them.
		/// </summary>
		public INode<object> this[int i] => _children?[i];

		public object Object { get; }

		public string Label { get; }

		public string PostLabel { get; }

		public bool PostLabelTransparent { get; }

		public string LegacyLabel
		{
			get
			{
				if (Icon != null)
				{
					return " " + Label;
				}
				return Label;
			}
		}

		[UsedImplicitly]
		public string ViewLabel
		{
			get
			{
				if (!Excluded)
				{
					return Label;
				}
				// Excluded nodes are shown in parentheses, so "Wall" becomes "(Wall)".
				return "(" + Label + ")";
			}
		}

		[UsedImplicitly]
		public string LegacyViewLabel
		{
			get
			{
				if (!Excluded)
				{
					return LegacyLabel;
				}
				return "(" + LegacyLabel + ")";
			}
		}

		[UsedImplicitly]
		public bool IsHeader { get; private set; }

		[UsedImplicitly]
		public Image Icon { get; private set; }

		[UsedImplicitly]
		public Image PreIcon { get; protected set; }

		public Image PostIcon { get; }

		public bool IsDraggable { get; }

		public bool Excluded { get; protected set; }

		protected bool IsSorted { get; }

		public bool InitiallyExpanded { get; set; }

		private INodeViewState nodeViewState;

		public INodeViewState ViewState
		{
			// Created on first read from InitiallyExpanded.
			get => nodeViewState ?? (nodeViewState = new Utility.Trees.NodeViewState(InitiallyExpanded));
			set => nodeViewState = value;
		}

		public bool IsLazy => _getChildrenOfLazyNode != null;

		public bool ExpandCollapseOnActivate { get; }

		public event EventHandler StructureChanged;

		public Node(object element, string label, Image icon, bool isDraggable = false, bool isSorted = true, bool isHeader = false, Image preIcon = null, Image postIcon = null, string postLabel = "", bool postLabelTransparent = false, bool expandCollapseOnActivate = true)
		{
			Validate.ArgumentNotNull(element, "element");
			Validate.ArgumentNotNull(label, "label");
			Object = element;
			Label = label;
			PostLabel = postLabel;
			PostLabelTransparent = postLabelTransparent;
			Icon = icon;
			IsHeader = isHeader;
			IsDraggable = isDraggable;
			IsSorted = isSorted;
			InitiallyExpanded = false;
			PreIcon = preIcon;
			PostIcon = postIcon;
			ExpandCollapseOnActivate = expandCollapseOnActivate;
			_children = new List<INode>();
		}

		/// <summary>
		/// True only for a lazy node whose children have not been loaded yet.
		/// </summary>
		public bool IsUnexpandedLazyNode()
		{
			if (IsLazy)
			{
				return _children == null;
			}
			return false;
		}

		/// <summary>
		/// By default, recursive expansion stops at unloaded lazy nodes so that they are not forced
		/// to load.
		/// </summary>
		public virtual bool ShouldExpandRecursively()
		{
			return !IsUnexpandedLazyNode();
		}

		public bool IsExpandedLazyNode()
		{
			if (IsLazy)
			{
				return _children != null;
			}
			return false;
		}

		/// <summary>
		/// Labels must match exactly, using an ordinal, case-sensitive comparison, and then the
		/// wrapped objects must be Equals.
		/// </summary>
		public bool IsEquivalent(INode<object> otherNode)
		{
			if (otherNode == null)
			{
				return false;
			}
			if (!Label.Equals(otherNode.Label, StringComparison.Ordinal))
			{
				return false;
			}
			return Object.Equals(otherNode.Object);
		}

		/// <summary>
		/// With loadLazyChildren true on an unloaded node, the factory runs and its result is
		/// counted. Otherwise, a probe set by MakeLazy decides on its own, even when the children
		/// are already loaded. Without a probe, the loaded list is checked, or for an unloaded lazy
		/// node the Lazy value, which runs the factory anyway.
		/// </summary>
		public bool HasChildren(bool loadLazyChildren = false)
		{
			if (_children == null && loadLazyChildren)
			{
				_children = childrenOfLazyNode.Value;
			}
			else if (_hasChildrenLazyNode != null)
			{
				return _hasChildrenLazyNode();
			}
			if (_children?.Any() ?? childrenOfLazyNode.Value.Any())
			{
				return true;
			}
			return false;
		}

		public void MakeLazy(Func<IList<INode>> getChildrenOfLazyNode)
		{
			Validate.ArgumentNotNull(getChildrenOfLazyNode, "getChildrenOfLazyNode");
			_getChildrenOfLazyNode = getChildrenOfLazyNode;
			childrenOfLazyNode = new Lazy<IList<INode>>(getChildrenOfLazyNode);
			// Clearing the list is what marks the node as unloaded; any children added earlier are
			// dropped.
			_children = null;
		}

		public void MakeLazy(Func<IList<INode>> getChildrenOfLazyNode, Func<bool> hasChildrenLazyNode)
		{
			Validate.ArgumentNotNull(getChildrenOfLazyNode, "getChildrenOfLazyNode");
			_getChildrenOfLazyNode = getChildrenOfLazyNode;
			childrenOfLazyNode = new Lazy<IList<INode>>(getChildrenOfLazyNode);
			_children = null;
			_hasChildrenLazyNode = hasChildrenLazyNode;
		}

		public ReadOnlyList<INode<object>> GetChildNodes()
		{
			return GetChildren().Cast<INode<object>>().ToList().ReadOnly();
		}

		public ReadOnlyList<INode> GetChildren()
		{
			if (_children == null)
			{
				_children = childrenOfLazyNode.Value;
			}
			// The result is discarded; the call only makes the source node load its own lazy
			// children.
			_copiedFromNode?.GetChildren();
			return _children.ReadOnly();
		}

		public void Add(INode node)
		{
			if (_children == null)
			{
				throw new InvalidOperationException("cannot add to a lazy node");
			}
			// The new node goes before the first child whose label sorts after it, ignoring case,
			// so equal labels land after existing ones. For children "alpha" and "Delta", adding
			// "beta" inserts it at index 1.
			if (IsSorted)
			{
				bool flag = false;
				string label = node.Label;
				for (int i = 0; i < _children.Count && !flag; i++)
				{
					if (string.Compare(_children[i].Label, label, StringComparison.OrdinalIgnoreCase) > 0)
					{
						_children.Insert(i, node);
						flag = true;
					}
				}
				if (!flag)
				{
					_children.Add(node);
				}
			}
			else
			{
				_children.Add(node);
			}
			RaiseStructureChanged();
		}

		public INode<object> AddRange(IEnumerable<INode<object>> nodes)
		{
			foreach (INode item in nodes.Cast<INode>())
			{
				Add(item);
			}
			// StructureChanged fires once per node from Add and once more here, even when nodes is
			// empty.
			RaiseStructureChanged();
			return this;
		}

		public void AddRange(IEnumerable<INode> nodes)
		{
			foreach (INode node in nodes)
			{
				Add(node);
			}
			RaiseStructureChanged();
		}

		public virtual void CollectContextMenuItems(IList<MenuItemModel> items)
		{
		}

		private void RaiseStructureChanged()
		{
			this.StructureChanged?.Invoke(this, new EventArgs());
		}

		[Obsolete]
		public INode ShallowCopyNode()
		{
			// The copy gets the default postLabel, postLabelTransparent and
			// expandCollapseOnActivate values, not this node's values.
			Node node = new Node(Object, Label, Icon, IsDraggable, IsSorted, IsHeader, PreIcon, PostIcon){
				InitiallyExpanded = InitiallyExpanded,
				_copiedFromNode = this
			};
			// A copy of an unloaded lazy node gets the same factory, which runs again separately
			// for the copy. A copy of a loaded or eager node starts with no children.
			if (IsUnexpandedLazyNode())
			{
				node.MakeLazy(_getChildrenOfLazyNode);
			}
			return node;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as Node);
		}

		/// <summary>
		/// After a reference-equality shortcut, nodes of different runtime types are never equal,
		/// and otherwise the wrapped objects decide. GetHashCode combines the same two parts, so it
		/// stays consistent with this.
		/// </summary>
		protected virtual bool Equals(Node other)
		{
			if (other == null)
			{
				return false;
			}
			if (this == other)
			{
				return true;
			}
			if (GetType() != other.GetType())
			{
				return false;
			}
			return Object.Equals(other.Object);
		}

		public override int GetHashCode()
		{
			return HashUtil.Combine(GetType().GetHashCode(), Object.GetHashCode());
		}
	}
}
