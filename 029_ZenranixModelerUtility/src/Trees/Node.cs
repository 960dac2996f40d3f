/*
 * Wraps any object as a tree node with a label and icons. Each node holds either a child list kept
 * in ordinal label order or a loader that supplies the children on first request. Adding a child
 * raises StructureChanged so a tree model can refresh. MakeLazy turns a node lazy; GetChildren, or
 * HasChildren when asked to load, stores the loaded list, after which Add works. Node<TElement>
 * narrows the wrapped object and child access to one element type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.Tree;

namespace Zenranix.Modeler.Utility.Trees
{
	[DebuggerDisplay("Node {" + nameof(Label) + "}")]
	public class Node : INode, INode<object>
	{
		
		/// <summary>
		/// Null only while the node is lazy and not yet loaded; Add throws in that state.
		/// </summary>
		[Zenranix.Common.CanBeNull]
		private IList<INode> _children;
		protected Func<IList<INode>> _getChildrenOfLazyNode;
		/// <summary>
		/// Wraps the same loader as _getChildrenOfLazyNode but runs it at most once; its value
		/// becomes _children on load.
		/// </summary>
		private Lazy<IList<INode>> childrenOfLazyNode;
		private static readonly Image marginImage = new Bitmap(3, 16);
		/// <summary>
		/// Set only by ShallowCopyNode; GetChildren on the copy also makes this source node load
		/// its children.
		/// </summary>
		[CanBeNull]
		protected INode _copiedFromNode;
		private INodeViewState nodeViewState;
		/// <summary>
		/// Optional quick answer for HasChildren, so a lazy node can report children without
		/// running the loader.
		/// </summary>
		protected Func<Boolean> _hasChildrenLazyNode;

		/// <summary>
		/// Returns null for an unloaded lazy node rather than loading it.
		/// </summary>
		public INode<object> this[int i] => _children?[i];

		public event EventHandler StructureChanged;

		public Node(object element, string label, Image icon, bool isDraggable = false, bool isSorted = true, Image preIcon = null, Boolean isHeader = false, Eto.Drawing.Image etoIcon = null, Eto.Drawing.Image etoPreIcon = null)
		{
			Validate.ArgumentNotNull(element, nameof(element));
			Validate.ArgumentNotNull(label, nameof(label));

			this.Object = element;
			this.Label = label;
			this.IsHeader = isHeader;
			this.Icon = icon;
			this.PreIcon = preIcon;
			this.IsDraggable = isDraggable;
			this.IsSorted = isSorted;
			this.InitiallyExpanded = false;
			this.EtoIcon = etoIcon;
			this.EtoPreIcon = etoPreIcon;

			this._children = new List<INode>();
		}

		public object Object { get; }
		public INodeViewState ViewState
		{
			// Created on first read from InitiallyExpanded, so a later change to InitiallyExpanded
			// does not touch an existing state.
			get => this.nodeViewState ?? (this.nodeViewState = new NodeViewState(this.InitiallyExpanded));
			set => this.nodeViewState = value;
		}

		public string Label { get; }
		[UsedImplicitly]
		public string ViewLabel => this.Excluded ? $"({this.Label})" : this.Label;
		[UsedImplicitly]
		public Boolean IsHeader { get; private set; }
		[UsedImplicitly]
		public Image Icon { get; private set; }
		public Eto.Drawing.Image EtoIcon { get; private set; }
		// Callers set the Eto icon after construction under this name.
		public Eto.Drawing.Image NewIcon { get => this.EtoIcon; set => this.EtoIcon = value; }

		public Eto.Drawing.Image EtoPreIcon { get; protected set;  }
		// The Eto tree (Controls.Tree.INode) shows the Eto icons; this node has no post icon or post label.
		Eto.Drawing.Image INode<object>.Icon => this.EtoIcon;
		Eto.Drawing.Image INode<object>.PreIcon => this.EtoPreIcon;
		public Eto.Drawing.Image PostIcon => null;
		public string PostLabel => "";
		public bool PostLabelTransparent => false;
		public bool ExpandCollapseOnActivate => true;
		[UsedImplicitly]
		public Image PreIcon { get; protected set; }
		[UsedImplicitly]
		public Image MarginImage => Icon != null ? marginImage : null;
		public bool IsDraggable { get; }
		public Boolean Excluded { get; protected set; }
		protected bool IsSorted { get; }
		public Boolean InitiallyExpanded { get; set; }
		/// <summary>
		/// A lazy node stays lazy after loading; the two methods below tell the states apart only
		/// by whether _children is set.
		/// </summary>
		public Boolean IsLazy => _getChildrenOfLazyNode != null;

		public Boolean IsUnexpandedLazyNode()
		{
			return IsLazy && _children == null;
		}

		public virtual bool ShouldExpandRecursively()
		{
			return !IsUnexpandedLazyNode();
		}

		public Boolean IsExpandedLazyNode()
		{
			return IsLazy && _children != null;
		}

		/// <summary>
		/// Stricter than Equals: needs the same label, compared ordinally, as well as an equal
		/// wrapped object.
		/// </summary>
		public bool IsEquivalent(INode<object> otherNode)
		{
			return otherNode != null && Label.Equals(otherNode.Label, StringComparison.Ordinal) && this.Object.Equals(otherNode.Object);
		}

		/// <summary>
		/// With loadLazyChildren, an unloaded lazy node is loaded into _children first; otherwise a
		/// supplied _hasChildrenLazyNode answers without loading, even for a loaded node.
		/// </summary>
		public Boolean HasChildren(Boolean loadLazyChildren = false)
		{
			if (_children == null & loadLazyChildren)
				_children = childrenOfLazyNode.Value;
			else if (_hasChildrenLazyNode != null)
				return _hasChildrenLazyNode();
			// For an unloaded node the Lazy value is computed and checked but not stored, so the
			// node still counts as unexpanded.
			return _children?.Any() ?? childrenOfLazyNode.Value.Any();
		}
		public void MakeLazy(Func<IList<INode>> getChildrenOfLazyNode)
		{
			Validate.ArgumentNotNull(getChildrenOfLazyNode, nameof(getChildrenOfLazyNode));

			this._getChildrenOfLazyNode = getChildrenOfLazyNode;
			// Dropping the child list marks the node unloaded and discards any children added
			// before.
			this.childrenOfLazyNode = new Lazy<IList<INode>>(getChildrenOfLazyNode);
			this._children = null;
		}

		public void MakeLazy(Func<IList<INode>> getChildrenOfLazyNode, Func<Boolean> hasChildrenLazyNode)
		{
			Validate.ArgumentNotNull(getChildrenOfLazyNode, nameof(getChildrenOfLazyNode));

			this._getChildrenOfLazyNode = getChildrenOfLazyNode;
			this.childrenOfLazyNode = new Lazy<IList<INode>>(getChildrenOfLazyNode);
			this._children = null;
			this._hasChildrenLazyNode = hasChildrenLazyNode;
		}


		public ReadOnlyList<INode<object>> GetChildNodes()
		{
			return GetChildren().Cast<INode<object>>().ToList().ReadOnly();
		}
		public ReadOnlyList<INode> GetChildren()
		{
			if (_children == null)
				_children = childrenOfLazyNode.Value;
			if (_copiedFromNode != null)
				_copiedFromNode.GetChildren();
			return _children.ReadOnly();
		}

		public void Add(INode node)
		{
			if (_children == null)
				throw new InvalidOperationException("cannot add to a lazy node");
			// Inserts before the first child whose label sorts after the new one by ordinal
			// comparison: with "A" and "C", adding "B" lands at index 1, a duplicate label goes
			// after the existing one, and "a" sorts after "Z".
			if (IsSorted)
			{
				var inserted = false;
				var name = node.Label;
				for (var i = 0; i < _children.Count && !inserted; i++)
				{
					if (String.CompareOrdinal(_children[i].Label, name) > 0)
					{
						_children.Insert(i, node);
						inserted = true;
					}
				}
				if (!inserted)
					_children.Add(node);
			}
			else
				_children.Add(node);

			RaiseStructureChanged();
		}
		
		public INode<object> AddRange(IEnumerable<INode<object>> nodes)
		{
			foreach (var node in nodes.Cast<INode>())
				this.Add(node);
			// StructureChanged fires after each Add and once more after the whole range.
			this.RaiseStructureChanged();
			return this;
		}

		public void AddRange(IEnumerable<INode> nodes)
		{
			foreach (var node in nodes)
				this.Add(node);
			this.RaiseStructureChanged();
		}
		public virtual void CollectContextMenuItems(IList<MenuItemModel> items)
		{}
		private void RaiseStructureChanged()
		{
			StructureChanged?.Invoke(this, new EventArgs());
		}

		[Obsolete]
		public INode ShallowCopyNode()
		{
			var node = new Node(this.Object, this.Label, this.Icon, this.IsDraggable, this.IsSorted, this.PreIcon, this.IsHeader, this.EtoIcon, this.EtoPreIcon) { InitiallyExpanded = this.InitiallyExpanded, _copiedFromNode = this };
			// Only an unloaded lazy source passes on its loader, in a new Lazy, so the loader runs
			// again for the copy; otherwise the copy starts with no children.
			if (this.IsUnexpandedLazyNode())
				node.MakeLazy(this._getChildrenOfLazyNode);
			return node;
		}

		/// <summary>
		/// Equality and hash use only the wrapped object, so two nodes with different labels over
		/// one object are equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			var otherNode = obj as Node;
			return otherNode != null && Equals(otherNode.Object, this.Object);
		}

		public override int GetHashCode()
		{
			return this.Object.GetHashCode();
		}
	}

	/// <summary>
	/// Node that can only contain nodes of the same TElement.
	/// </summary>
	public class Node<TElement> : Node, INode<TElement> where TElement : class
	{
		/// <summary>
		/// Both the base Object and this typed Object hold the element; code typed as Node reads
		/// the base one.
		/// </summary>
		public Node(TElement element, string label, Image icon, bool isDraggable = false, bool isSorted = true, Image preIcon = null, Boolean isHeader = false, Eto.Drawing.Image etoIcon = null, Eto.Drawing.Image etoPreIcon = null)
			: base(element, label, icon, isDraggable, isSorted, preIcon, isHeader, etoIcon, etoPreIcon)
		{
			this.Object = element;
		}

		/// <summary>
		/// Yields null for an unloaded lazy node or for a child that is not an
		/// INode&lt;TElement&gt;.
		/// </summary>
		public new INode<TElement> this[int i] => base[i] as INode<TElement>;
		public new TElement Object { get; }
		Eto.Drawing.Image INode<TElement>.Icon => this.EtoIcon;
		Eto.Drawing.Image INode<TElement>.PreIcon => this.EtoPreIcon;

		public new INode<TElement> AddRange(IEnumerable<INode<TElement>> nodes)
		{
			// Goes through the object-typed AddRange, which casts each node to INode and fails if
			// one is not.
			base.AddRange(nodes.Cast<INode<object>>());
			return this;
		}
		public new ReadOnlyList<INode<TElement>> GetChildNodes()
		{
			return GetChildren().Cast<INode<TElement>>().ToList().ReadOnly();
		}

		public bool IsEquivalent(INode<TElement> otherNode)
		{
			return base.IsEquivalent((INode)otherNode);
		}
	}
}
