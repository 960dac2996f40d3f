using System;
using System.Collections.Specialized;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.ViewModels;

namespace Zenranix.Modeler.Controls.Tree
{
    /// <summary>
    /// Base of the tree rows. A row keeps all its children and, while a filter is active, the ones
    /// that match it; the tree shows Children, which is the matching ones under a filter. Expansion
    /// by the user and expansion forced by the filter are kept apart, so clearing the filter gives
    /// the user's state back. A lazy row tells whether it has children without loading them.
    /// </summary>
    public abstract class TreeItemViewModel : ViewModel, ITreeItemViewModel
    {
        private ITreeItemViewModel parent;
        private object node;
        private string filterText;
        private bool userExpanded;
        private bool filterExpanded;
        private bool selected;
        private bool matchesFilter = true;
        private Func<bool> hasLazyChildren;

        protected TreeItemViewModel()
            : this(null)
        {
        }

        protected TreeItemViewModel(string filterText)
        {
            this.filterText = filterText;
            AllChildren.CollectionChanged += OnAllChildrenChanged;
        }

        public TreeItemCollection AllChildren { get; } = new TreeItemCollection();

        public TreeItemCollection ChildrenMatchingFilter { get; } = new TreeItemCollection();

        private bool IsFiltering => !string.IsNullOrWhiteSpace(filterText);

        public string FilterText
        {
            get => filterText;
            set => SetField(ref filterText, value, nameof(FilterText));
        }

        public TreeItemCollection Children => IsFiltering ? ChildrenMatchingFilter : AllChildren;

        public ITreeItemViewModel Parent
        {
            get => parent;
            set => SetField(ref parent, value, nameof(Parent));
        }

        ITreeGridItem ITreeItem<ITreeGridItem>.Parent
        {
            get => parent;
            set => Parent = (ITreeItemViewModel)value;
        }

        public object Node
        {
            get => node;
            set => SetField(ref node, value, nameof(Node));
        }

        public bool UserExpanded
        {
            get => userExpanded;
            set
            {
                if (SetField(ref userExpanded, value, nameof(UserExpanded)))
                    OnPropertyChanged(nameof(Expanded));
            }
        }

        public bool FilterExpanded
        {
            get => filterExpanded;
            set
            {
                if (SetField(ref filterExpanded, value, nameof(FilterExpanded)))
                    OnPropertyChanged(nameof(Expanded));
            }
        }

        /// <summary>
        /// Under a filter the filter's expansion counts, otherwise the user's.
        /// </summary>
        public bool Expanded
        {
            get => IsFiltering ? FilterExpanded : UserExpanded;
            set
            {
                if (IsFiltering)
                    FilterExpanded = value;
                else
                    UserExpanded = value;
            }
        }

        public virtual bool Expandable => IsLazy && AllChildren.Count == 0 ? hasLazyChildren() : Children.Count > 0;

        public bool Selected
        {
            get => selected;
            set => SetField(ref selected, value, nameof(Selected));
        }

        public bool MatchesFilter
        {
            get => matchesFilter;
            set => SetField(ref matchesFilter, value, nameof(MatchesFilter));
        }

        /// <summary>
        /// Shown when it matches the filter and every row above it is shown and expanded.
        /// </summary>
        public bool Visible => MatchesFilter && (Parent == null || (Parent.Visible && Parent.Expanded));

        public bool IsRootItem { get; set; }

        public bool IsLazy => hasLazyChildren != null;

        public bool ExpandCollapseOnActivate { get; set; }

        public void MakeLazy(Func<bool> hasLazyChildren)
        {
            this.hasLazyChildren = hasLazyChildren ?? throw new ArgumentNullException(nameof(hasLazyChildren));
        }

        public virtual void Init(INode<object> node)
        {
        }

        public virtual string Text => Node?.ToString() ?? string.Empty;

        public virtual Image Image => null;

        public string Key => Text;

        public int Count => Children.Count;

        public ITreeItemViewModel this[int index] => Children[index];

        private void OnAllChildrenChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ITreeItemViewModel child in e.NewItems)
                    child.Parent = this;
            }
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (var child in AllChildren)
                    child.Parent = this;
            }
            OnPropertyChanged(nameof(Expandable));
        }
    }
}
