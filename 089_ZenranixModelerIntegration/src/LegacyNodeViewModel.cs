using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// The legacy generation of <see cref="NodeViewModel"/>, for the legacy element trees: a node of a hierarchical view model, as
    /// the tree views see it without knowing the node type. Changes of IsExpanded and of the
    /// children are announced through PropertyChanged ("IsExpanded", "Children").
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{DebuggerDisplay, nq}")]
    public abstract class LegacyNodeViewModel : INotifyPropertyChanged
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

        public abstract IEnumerable<LegacyNodeViewModel> UntypedChildren { get; }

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
        public virtual bool Compare(LegacyNodeViewModel other)
        {
            return ReferenceEquals(this, other);
        }

        /// <summary>
        /// Whether both nodes come from the same source, which tells a recursive structure.
        /// </summary>
        public virtual bool RefersToSameSource(LegacyNodeViewModel other)
        {
            return Compare(other);
        }

        public virtual bool Validate(IList<string> messages)
        {
            return true;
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
    public abstract class LegacyNodeViewModel<T> : LegacyNodeViewModel where T : LegacyNodeViewModel<T>
    {
        private IList<T> cachedChildren;

        protected LegacyNodeViewModel(T parent)
        {
            Parent = parent;
        }

        public T Parent { get; }

        /// <summary>
        /// The children made so far, or null when they were never asked for.
        /// </summary>
        public IList<T> CachedChildren => cachedChildren;

        public IList<T> Children => cachedChildren ?? (cachedChildren = CreateChildren() ?? new List<T>());

        public override IEnumerable<LegacyNodeViewModel> UntypedChildren => Children;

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
    /// The legacy generation of <see cref="CheckedNode{T}"/>: a hierarchical view model with the notion of node check status.
    /// </summary>
    public abstract class LegacyCheckedNode<T> : LegacyNodeViewModel<T> where T: LegacyCheckedNode<T>
    {
        public abstract string ErrorMessage { get; }

        public abstract string WarningMessage { get; }

        [UsedImplicitly]
        public abstract bool CanCheck(IList<string> messages = null);

        [UsedImplicitly]
        public abstract bool CanUncheck(IList<string> messages = null);

        protected LegacyCheckedNode(T parent) : base(parent)
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether this node is checked.
        /// </summary>
        /// <value>the check state</value>
        public bool IsChecked { get; set; }

        /// <summary>
        /// Sets the <see cref="IsChecked"/> of this subtree to true.
        /// </summary>
        public void Check()
        {
            SetIsChecked(true);
        }

        /// <summary>
        /// Unset the <see cref="IsChecked"/> of this subtree.
        /// </summary>
        public void Uncheck()
        {
            SetIsChecked(false);
        }

        void SetIsChecked(bool value)
        {
            var messages = new List<string>();
            SetIsChecked(value, messages);
            string message = "Some elements have not been " + (value ? "checked" : "unchecked") + ".";
            LogMessages(message, messages);
            OnPropertyChanged(nameof(IsChecked));
        }

        void SetIsChecked(bool value, IList<string> messages)
        {
            var seenNodes = new Stack<LegacyNodeViewModel>();
            SetIsChecked(value, seenNodes, messages);
        }

        /// <summary>
        /// Changes this node's check state after validating it, then cascades to the children. When
        /// a node is checked it expands, and its children are checked only if they are
        /// CheckedByDefault. Unchecking cascades to every child without validation.
        /// </summary>
        protected virtual void SetIsChecked(bool value, Stack<LegacyNodeViewModel> seenNodes, IList<string> messages, bool useValidation = true)
        {
            // If we are already set with this value, do nothing (prevents endless recursion)
            if (IsChecked == value)
            {
                return;
            }

            // Start with checking whether we can have the new state.
            bool canCheckOrUncheck = true;
            if (useValidation)
            {
                // Validation failures append their reasons to messages, and the node keeps its
                // state.
                canCheckOrUncheck = value ? CanCheck(messages) : CanUncheck(messages);
            }

            if (canCheckOrUncheck)
            {
                IsChecked = value;
                if (IsChecked)
                {
                    SetIsExpanded(true);
                }

                // Check if this is a loop; if so, don't go further into the children.
                if (!IsChecked || !seenNodes.Any(RefersToSameSource))
                {
                    seenNodes.Push(this);
                    AutoCheckChildren(value, seenNodes, messages);
                    seenNodes.Pop();
                }
            }
        }

        void UncheckWithoutValidation(Stack<LegacyNodeViewModel> seenNodes, IList<string> messages)
        {
            SetIsChecked(false, seenNodes, messages, false);
        }

        protected virtual void AutoCheckChildren(bool value, Stack<LegacyNodeViewModel> seenNodes, IList<string> messages)
        {
            // Only children that have already been built are affected; children that were never
            // loaded keep their state.
            if (CachedChildren == null)
            {
                return;
            }
            if (value)
            {
                foreach (var child in CachedChildren.Where(c => c.CheckedByDefault))
                {
                    child.SetIsChecked(true, seenNodes, messages);
                }
            }
            else
            {
                foreach (var child in CachedChildren)
                {
                    child.UncheckWithoutValidation(seenNodes, messages);
                }
            }
        }

        /// <summary>
        /// A child that cannot be unchecked counts as required, so it follows its parent when the
        /// parent is checked.
        /// </summary>
        protected virtual bool CheckedByDefault => !CanUncheck();

        public bool CanSwitchCheckState(IList<string> messages = null)
        {
            return IsChecked ? CanUncheck(messages) : CanCheck(messages);
        }

        /// <summary>
        /// Expands this subtree and sets the <see cref="IsChecked"/> of every node that can be checked.
        /// </summary>
        public void CheckAll()
        {
            IsExpanded = true;
            if (CanCheck())
            {
                IsChecked = true;
            }
            foreach (var c in Children)
            {
                c.CheckAll();
            }
        }

        /// <summary>
        /// Changes the check state of this subtree only for the nodes that are visible.
        /// Sets the <see cref="IsChecked"/> of visible children of this node with the specified value.
        /// Recursive.
        /// </summary>
        public void CheckAllVisible(bool value)
        {
            var messages = new List<string>();
            CheckAllVisible(value, messages);
        }
        /// <summary>
        /// Changes the check state of this subtree only for the nodes that are visible.
        /// Sets the <see cref="IsChecked"/> of visible children of this node with the specified value.
        /// Recursive.
        /// </summary>
        void CheckAllVisible(bool value, IList<string> messages)
        {
            // Hidden or collapsed nodes keep their own state but are still descended into, so
            // their visible descendants are still changed.
            if (IsVisible && !IsCollapsed)
            {
                SetIsChecked(value, messages);
            }
            foreach (var c in Children)
            {
                c.CheckAllVisible(value, messages);
            }
        }

        /// <summary>
        /// Find the node whose tree path corresponds with the specified string.
        /// </summary>
        /// <param name="namePath">The '/' separated string of names corresponding to the nodes.</param>
        public T FindNode(string namePath)
        {
            if (NamePath == namePath)
            {
                return this as T;
            }
            if (namePath.StartsWith(NamePath))
            {
                foreach (var child in Children)
                {
                    var result = child.FindNode(namePath);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }
            return null;
        }

        public override string DebuggerDisplay =>
          base.DebuggerDisplay + (IsChecked ? " [v]" : " [ ]") + " Name=\"" + Name + "\"";

        string NamePath
        {
            get
            {
                var sb = new System.Text.StringBuilder();
                GetNamePath(sb);
                return sb.ToString();
            }
        }

        /// <summary>
        /// Builds the path root-first. For example, root "a" with child "b" gives "a/b".
        /// </summary>
        void GetNamePath(System.Text.StringBuilder sb)
        {
            if (Parent != null)
            {
                Parent.GetNamePath(sb);
                sb.Append("/");
            }
            sb.Append(Name);
        }
    }
}
