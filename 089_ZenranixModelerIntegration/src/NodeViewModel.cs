using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// A node of a hierarchical view model (schema elements, exposed members, OData metadata), as
    /// the tree views see it without knowing the node type. Changes of IsExpanded and of the
    /// children are announced through PropertyChanged ("IsExpanded", "Children").
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{DebuggerDisplay, nq}")]
    public abstract class NodeViewModel : INotifyPropertyChanged
    {
        private bool isExpanded;

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual string Name => string.Empty;

        public bool IsExpanded
        {
            get { return isExpanded; }
            set { SetIsExpanded(value); }
        }

        /// <summary>
        /// Whether the node passes the tree's filter; hidden nodes are not shown.
        /// </summary>
        public bool IsVisible { get; set; } = true;

        /// <summary>
        /// True when some ancestor is not expanded, so the node is out of sight.
        /// </summary>
        public abstract bool IsCollapsed { get; }

        public virtual bool IsLeaf => false;

        public bool IsExpandable => !IsLeaf;

        public abstract IEnumerable<NodeViewModel> UntypedChildren { get; }

        public virtual string DebuggerDisplay => GetType().Name + (IsExpanded ? " [-]" : " [+]");

        /// <summary>
        /// Expanding builds the children when they are not there yet.
        /// </summary>
        public virtual void SetIsExpanded(bool value)
        {
            if (isExpanded == value)
            {
                return;
            }
            isExpanded = value;
            OnPropertyChanged(nameof(IsExpanded));
        }

        /// <summary>
        /// Whether this node stands for the same thing as the other one; by default only the same
        /// node does.
        /// </summary>
        public virtual bool Compare(NodeViewModel other)
        {
            return ReferenceEquals(this, other);
        }

        /// <summary>
        /// Whether both nodes come from the same source, which tells a recursive structure.
        /// </summary>
        public virtual bool RefersToSameSource(NodeViewModel other)
        {
            return Compare(other);
        }

        public virtual bool Validate(IList<string> messages)
        {
            return true;
        }

        /// <summary>
        /// Validates without collecting the messages, for callers that only need the outcome.
        /// </summary>
        public bool Validate()
        {
            return Validate(new List<string>());
        }

        /// <summary>
        /// Whether expanding all nodes goes into this node's children.
        /// </summary>
        public virtual bool ShouldExpandRecursively()
        {
            return true;
        }

        public abstract void ExpandRecursively();

        public abstract void CollapseAll();

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Messages of a failed check or uncheck are shown to the user, under the given heading.
        /// </summary>
        protected static void LogMessages(string message, IList<string> messages)
        {
            if (messages == null || messages.Count == 0)
            {
                return;
            }
            Log.Info(message, string.Join(Environment.NewLine, messages));
        }
    }

    /// <summary>
    /// A node of type T with a parent and children of the same type. Children are made by
    /// CreateChildren when first asked for and kept (CachedChildren) until UpdateCachedChildren.
    /// </summary>
    public abstract class NodeViewModel<T> : NodeViewModel where T : NodeViewModel<T>
    {
        private IList<T> cachedChildren;

        protected NodeViewModel(T parent)
        {
            Parent = parent;
        }

        public T Parent { get; }

        /// <summary>
        /// The children made so far, or null when they were never asked for.
        /// </summary>
        public IList<T> CachedChildren => cachedChildren;

        public IList<T> Children => cachedChildren ?? (cachedChildren = CreateChildren() ?? new List<T>());

        public override IEnumerable<NodeViewModel> UntypedChildren => Children;

        /// <summary>
        /// The other children of this node's parent; a root node has none.
        /// </summary>
        public IEnumerable<T> Siblings => Parent == null ? Enumerable.Empty<T>() : Parent.Children.Where(c => !ReferenceEquals(c, this));

        public override bool IsCollapsed
        {
            get
            {
                for (var ancestor = Parent; ancestor != null; ancestor = ancestor.Parent)
                {
                    if (!ancestor.IsExpanded)
                        return true;
                }
                return false;
            }
        }

        protected abstract IList<T> CreateChildren();

        /// <summary>
        /// Makes the children anew, e.g. after the model they show changed.
        /// </summary>
        public void UpdateCachedChildren()
        {
            cachedChildren = CreateChildren() ?? new List<T>();
            OnPropertyChanged(nameof(Children));
        }

        public override void SetIsExpanded(bool value)
        {
            if (value && cachedChildren == null)
            {
                cachedChildren = CreateChildren() ?? new List<T>();
            }
            base.SetIsExpanded(value);
        }

        /// <summary>
        /// The nearest ancestor (not this node itself) that matches, or null.
        /// </summary>
        public T GetAncestor(Func<T, bool> predicate)
        {
            for (var ancestor = Parent; ancestor != null; ancestor = ancestor.Parent)
            {
                if (predicate(ancestor))
                    return ancestor;
            }
            return null;
        }

        /// <summary>
        /// Expands this node and every descendant that allows it. A node whose source was already
        /// seen higher up (a recursive structure) is not expanded, which keeps this finite.
        /// </summary>
        public override void ExpandRecursively()
        {
            ExpandRecursively(new Stack<T>());
        }

        private void ExpandRecursively(Stack<T> seenNodes)
        {
            if (IsLeaf || seenNodes.Any(RefersToSameSource))
                return;
            SetIsExpanded(true);
            if (!ShouldExpandRecursively())
                return;
            seenNodes.Push((T)this);
            foreach (var child in Children)
            {
                child.ExpandRecursively(seenNodes);
            }
            seenNodes.Pop();
        }

        public override void CollapseAll()
        {
            if (cachedChildren != null)
            {
                foreach (var child in cachedChildren)
                {
                    child.CollapseAll();
                }
            }
            SetIsExpanded(false);
        }
    }

    /// <summary>
    /// The root nodes of a hierarchical view model, as a tree view shows them.
    /// </summary>
    public abstract class TreeViewModel
    {
        public abstract IEnumerable<NodeViewModel> UntypedRootNodes { get; }

        public void ExpandRecursively()
        {
            foreach (var rootNode in UntypedRootNodes)
            {
                rootNode.ExpandRecursively();
            }
        }

        public void CollapseAll()
        {
            foreach (var rootNode in UntypedRootNodes)
            {
                rootNode.CollapseAll();
            }
        }
    }

    public class TreeViewModel<T> : TreeViewModel where T : NodeViewModel<T>
    {
        public TreeViewModel(IEnumerable<T> rootNodes)
        {
            RootNodes = rootNodes.ToList();
        }

        public IList<T> RootNodes { get; }

        public override IEnumerable<NodeViewModel> UntypedRootNodes => RootNodes;

        /// <summary>
        /// Shows the nodes whose name contains the text (ignoring case), with their ancestors so
        /// they can be reached; an empty text shows all. Only nodes made so far are looked at.
        /// </summary>
        public void Filter(string text)
        {
            foreach (var rootNode in RootNodes)
            {
                Filter(rootNode, text);
            }
        }

        private static bool Filter(T node, string text)
        {
            var anyChildVisible = false;
            if (node.CachedChildren != null)
            {
                foreach (var child in node.CachedChildren)
                {
                    anyChildVisible |= Filter(child, text);
                }
            }
            node.IsVisible = string.IsNullOrEmpty(text)
                || (node.Name ?? string.Empty).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0
                || anyChildVisible;
            return node.IsVisible;
        }
    }
}
