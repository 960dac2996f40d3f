/*
 * A collection of row view models that is also a tree grid store, so a tree grid can bind to it
 * directly.
 */
using Eto.Forms;
using MxCollections = System.Collections.Generic;

namespace Zenranix.Modeler.Controls.Tree;

public class TreeItemCollection : DataStoreCollection<ITreeItemViewModel>, ITreeGridStore<ITreeItemViewModel> {

    public TreeItemCollection() {
    }

    public TreeItemCollection(MxCollections.IEnumerable<ITreeItemViewModel> items) : base(items) {
    }
}
