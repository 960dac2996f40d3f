/*
 * Tree item view model that is at the same time an Eto tree grid item, a tree item, a tree grid
 * store and data store of its own type, and a source of property-change notifications. It links to
 * its Parent, holds Children and an untyped Node, and tracks user and filter expansion, selection,
 * filter match, visibility and root status. MakeLazy sets it up as a lazy item, and Init takes an
 * INode<object>.
 */
using System;
using System.ComponentModel;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Tree
{
    public interface ITreeItemViewModel : ITreeGridItem, ITreeItem<ITreeGridItem>, ITreeGridStore<ITreeItemViewModel>,
        IDataStore<ITreeItemViewModel>, INotifyPropertyChanged
    {
        ITreeItemViewModel Parent { get; set; }
        TreeItemCollection Children { get; }

        object Node { get; set; }

        bool UserExpanded { get; set; }
        bool FilterExpanded { get; set; }
        bool Selected { get; set; }
        bool MatchesFilter { get; set; }
        /// <summary>
        /// Visible is read-only, unlike the other state flags around it.
        /// </summary>
        bool Visible { get;}
        bool IsRootItem { get; set; }

        bool IsLazy { get; }
        bool ExpandCollapseOnActivate { get; set; }

        /// <summary>
        /// hasLazyChildren is a function, so the answer is obtained when it is called rather than
        /// fixed here.
        /// </summary>
        void MakeLazy(Func<bool> hasLazyChildren);
        void Init(INode<object> node);
    }
}
