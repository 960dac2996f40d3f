/*
 * A container whose child list, spacing and orientation live in its platform handler; the wrap
 * panel interface members forward to that list.
 */
using System.Collections.Generic;
using System.Linq;
using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Containers
{
    [Handler(typeof(IWrapPanelHandler))]
    public class WrapPanel : Container, IWrapPanel
    {
        public new interface IWrapPanelHandler : IHandler
        {
            IList<Control> Items { get; }
            int Spacing { get; set; }
            Orientation Orientation { set; }
        }

        private IWrapPanelHandler Handler => (IWrapPanelHandler)base.Handler;

        /// <summary>
        /// Falls back to an empty sequence when no handler exists, while Items reads the handler
        /// without that check.
        /// </summary>
        public override IEnumerable<Control> Controls => Handler?.Items ?? Enumerable.Empty<Control>();

        public IList<Control> Items => Handler.Items;

        public int Spacing { get => Handler.Spacing; set => Handler.Spacing = value; }

        /// <summary>
        /// Orientation is write-only because the handler interface has no getter.
        /// </summary>
        public Orientation Orientation { set => Handler.Orientation = value; }

        public override void Remove(Control child)
        {
            // Removing a control that is not a child does nothing.
            if (Items.Contains(child))
            {
                Items.Remove(child);
            }
        }

        #region IWrapPanel implementation

        public IEnumerable<Control> ItemControls => Items;
        public void InsertItem(int index, Control control) => Items.Insert(index, control);
        public void AddItem(Control control) => Items.Add(control);
        public void RemoveItem(Control control) => Items.Remove(control);

        #endregion
    }
}
