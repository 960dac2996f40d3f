using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Defines a hierarchical view model with the notion of node check status.
    /// </summary>
    public abstract class CheckedNode<T> : NodeViewModel<T> where T: CheckedNode<T>
    {
        public abstract Image Image { get; }

        public abstract string ErrorMessage { get; }

        public abstract string WarningMessage { get; }

        [UsedImplicitly]
        public abstract bool CanCheck(IList<string> messages = null);

        [UsedImplicitly]
        public abstract bool CanUncheck(IList<string> messages = null);

        protected CheckedNode(T parent) : base(parent)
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
            var seenNodes = new Stack<NodeViewModel>();
            SetIsChecked(value, seenNodes, messages);
        }

        /// <summary>
        /// Changes this node's check state after validating it, then cascades to the children. When
        /// a node is checked it expands, and its children are checked only if they are
        /// CheckedByDefault. Unchecking cascades to every child without validation.
        /// </summary>
        protected virtual void SetIsChecked(bool value, Stack<NodeViewModel> seenNodes, IList<string> messages, bool useValidation = true)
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

        void UncheckWithoutValidation(Stack<NodeViewModel> seenNodes, IList<string> messages)
        {
            SetIsChecked(false, seenNodes, messages, false);
        }

        protected virtual void AutoCheckChildren(bool value, Stack<NodeViewModel> seenNodes, IList<string> messages)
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

    /// <summary>
    /// Defines a hierarchical view model with the notion of node check status.
    /// </summary>
    public class CheckedTree<T> : TreeViewModel<T> where T : CheckedNode<T>
    {
        public CheckedTree(IEnumerable<T> rootNodes) : base(rootNodes) { }
        public CheckedTree(T rootNode) : base(new List<T> { rootNode }) { }

        public void CheckAllVisible(bool value)
        {
            foreach (var rootNode in RootNodes)
            {
                rootNode.CheckAllVisible(value);
            }
        }
    }
}
