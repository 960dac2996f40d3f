/*
 * Exposes a StackLayout through the container adapter interface and addresses children by
 * position. Replacing a control keeps the StackLayoutItem's own settings.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Common;

namespace Zenranix.Modeler.Controls.Containers.Bindable
{
    public class StackLayoutAdapter : IContainerAdapter
    {
        private readonly StackLayout stackLayout;

        public Control Control => stackLayout;

        public int Count => stackLayout.Items.Count;

        public StackLayoutAdapter([NotNull] StackLayout stackLayout) => this.stackLayout = stackLayout ?? throw new System.ArgumentNullException(nameof(stackLayout));

        public Control GetItemAt(int index) => stackLayout.Items[index].Control;

        public void SetItemAt(int index, Control item) => stackLayout.Items[index].Control = item;

        public void InsertItemsAt(int index, IEnumerable<Control> items)
        {
            stackLayout.SuspendLayout();

            foreach (var item in items)
            {
                // Incrementing the index keeps the batch in order: inserting A and B at 2 puts A
                // at 2 and B at 3.
                stackLayout.Items.Insert(index++, item);
            }

            stackLayout.ResumeLayout();
        }

        public void RemoveItemsAt(IEnumerable<int> indices)
        {
            stackLayout.SuspendLayout();

            // Removing the highest index first keeps the remaining indices valid; {1, 3} removes 3
            // and then 1.
            foreach (var indexToRemove in indices.OrderByDescending(x => x))
            {
                stackLayout.Items.RemoveAt(indexToRemove);
            }

            stackLayout.ResumeLayout();
        }

        public void Clear() => stackLayout.Items.Clear();
    }
}
