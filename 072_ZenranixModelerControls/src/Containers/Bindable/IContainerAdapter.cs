/*
 * Gives index-based access to a container control's children, so bindable containers can read,
 * replace, insert ranges of, remove a set of indices from, and clear child controls.
 */
using System.Collections.Generic;
using Eto.Forms;

#pragma warning disable CA1715
#pragma warning disable IDE1006

namespace Zenranix.Modeler.Controls.Containers.Bindable;

public interface IContainerAdapter
{
    Control Control { get; }

    int Count { get; }

    Control GetItemAt(int index);

    void SetItemAt(int index, Control item);

    void InsertItemsAt(int index, IEnumerable<Control> items);

    void RemoveItemsAt(IEnumerable<int> indices);

    void Clear();
}
