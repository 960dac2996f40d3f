/*
 * A grid view whose extra abilities (editing, frozen columns, virtualization, cell-level selection
 * and batch-operation events) come from a platform handler that Eto finds through the Handler
 * attribute. Every member here forwards to that handler, cast to IGridControlHandler, so the
 * control keeps no state of its own. Selection depends on FullRowSelect: in row mode the base grid
 * reports it, otherwise the handler reports the items behind the selected cells.
 */
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Grids
{
    [Eto.Handler(typeof(IGridControlHandler))]
    internal sealed class GridControl : GridView
    {
        // ReSharper disable once MemberCanBePrivate.Global
        public interface IGridControlHandler
        {
            event EventHandler? BatchOperationStarted;

            event EventHandler? BatchOperationFinished;

            bool Editable { get; set; }

            bool IsEditingItem { get; }

            bool FullRowSelect { get; set; }

            int FrozenColumnCount { get; set; }

            bool EnableVirtualization { get; set; }

            IEnumerable<object> ItemsOfSelectedCells { get; }

            void ScrollIntoView(object item);

            void SaveCellSelection();

            void RestoreCellSelection();
        }

        /// <summary>
        /// Subscriptions are stored on the handler, not on this control, so the handler decides
        /// when the event is raised.
        /// </summary>
        public event EventHandler BatchOperationStarted
        {
            add => Handler.BatchOperationStarted += value;
            remove => Handler.BatchOperationStarted -= value;
        }

        public event EventHandler BatchOperationFinished
        {
            add => Handler.BatchOperationFinished += value;
            remove => Handler.BatchOperationFinished -= value;
        }

        /// <summary>
        /// Hides the base Handler with a typed view; the cast throws if the registered handler does
        /// not implement IGridControlHandler.
        /// </summary>
        private new IGridControlHandler Handler => (IGridControlHandler)base.Handler;

        public bool IsEditingItem => Handler.IsEditingItem;

        /// <summary>
        /// In cell-selection mode the base row selection does not describe what the user picked, so
        /// the items owning the selected cells are returned instead.
        /// </summary>
        public override IEnumerable<object> SelectedItems =>
            Handler.FullRowSelect ? base.SelectedItems : Handler.ItemsOfSelectedCells;

        public bool Editable
        {
            get => Handler.Editable;
            set => Handler.Editable = value;
        }

        public bool FullRowSelect
        {
            get => Handler.FullRowSelect;
            set => Handler.FullRowSelect = value;
        }

        public int FrozenColumnCount
        {
            get => Handler.FrozenColumnCount;
            set => Handler.FrozenColumnCount = value;
        }

        public bool EnableVirtualization
        {
            get => Handler.EnableVirtualization;
            set => Handler.EnableVirtualization = value;
        }

        /// <summary>
        /// Forwards to the handler's ScrollIntoView under a different public name.
        /// </summary>
        public void ScrollToItem(object item) => Handler.ScrollIntoView(item);

        /// <summary>
        /// What is saved, and what RestoreCellSelection later puts back, is kept entirely by the
        /// handler.
        /// </summary>
        public void SaveCellSelection() => Handler.SaveCellSelection();

        public void RestoreCellSelection() => Handler.RestoreCellSelection();
    }
}
