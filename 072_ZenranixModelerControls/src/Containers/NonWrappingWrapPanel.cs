/*
 * Implements the wrap panel interface over a plain StackLayout, so items line up without wrapping.
 * Also adds a spacing helper for stack layout items.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Containers
{
    public class NonWrappingWrapPanel : StackLayout, IWrapPanel
    {
        public IEnumerable<Control> ItemControls => Items.Select(item => item.Control);
        public void InsertItem(int index, Control control) => Items.Insert(index, control);
        public void AddItem(Control control) => Items.Add(control);
        /// <summary>
        /// Throws InvalidOperationException when the control is not in the layout.
        /// </summary>
        public void RemoveItem(Control control) => Items.Remove(Items.First(item => item.Control.Equals(control)));
    }

    public static class StackLayoutExtensions
    {
        public static void AddSpacing(this System.Collections.ObjectModel.Collection<StackLayoutItem> items)
        {
            items.Add(new Panel { Width = 8 });
        }
    }
}
