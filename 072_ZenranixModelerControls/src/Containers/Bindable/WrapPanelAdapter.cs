/*
 * Exposes a WrapPanel through the container adapter interface. Like the stack layout adapter, it
 * inserts items in order and removes them by descending index, but it does not suspend layout.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Common;

namespace Zenranix.Modeler.Controls.Containers.Bindable
{
    public class WrapPanelAdapter : IContainerAdapter
    {
        private readonly WrapPanel wrapPanel;
        /// <summary>
        /// Relies on the handler's item list being a Collection&lt;Control&gt;; for any other list
        /// type this cast throws InvalidCastException.
        /// </summary>
        private System.Collections.ObjectModel.Collection<Control> WrapPanelControls => (System.Collections.ObjectModel.Collection<Control>)wrapPanel.Items;

        public Control Control => wrapPanel;

        public int Count => wrapPanel.Items.Count;

        public WrapPanelAdapter([NotNull] WrapPanel wrapPanel) => this.wrapPanel = wrapPanel ?? throw new System.ArgumentNullException(nameof(wrapPanel));

        public Control GetItemAt(int index) => WrapPanelControls[index];

        public void SetItemAt(int index, Control item) => WrapPanelControls[index] = item;

        public void InsertItemsAt(int index, IEnumerable<Control> items)
        {
            foreach (var item in items)
            {
                wrapPanel.Items.Insert(index++, item);
            }
        }

        public void RemoveItemsAt(IEnumerable<int> indices)
        {
            // Descending order keeps lower indices valid while higher ones are removed; indices 0
            // and 2 remove 2 first.
            foreach (var indexToRemove in indices.OrderByDescending(x => x))
            {
                WrapPanelControls.RemoveAt(indexToRemove);
            }
        }

        public void Clear() => wrapPanel.Items.Clear();
    }
}
