/*
 * Exposes a tree control's handler, context menu, selection, data store and key-down event, with
 * methods to clear the selection, scroll to it, select a row and reload an item.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;

namespace Zenranix.Modeler.Controls.Tree
{
    public interface ITreeControl
    {
        event EventHandler<KeyEventArgs> KeyDown;

        /// <summary>
        /// The handler type is nested inside TreeControlBase.
        /// </summary>
        TreeControlBase.ITreeControlBaseHandler Handler { get; }
        ContextMenu ContextMenu { get; }
        ITreeGridItem SelectedItem { get; }
        /// <summary>
        /// SelectedItems yields the selected objects, while SelectedRows below yields their row
        /// indices.
        /// </summary>
        IEnumerable<object> SelectedItems { get; }
        IEnumerable<int> SelectedRows { get; }
        ITreeGridStore<ITreeGridItem> DataStore { get; }

        void ClearSelection();
        void ScrollToSelection();

        void SelectRow(int row);

        void ReloadItem(ITreeGridItem item);
    }
}
