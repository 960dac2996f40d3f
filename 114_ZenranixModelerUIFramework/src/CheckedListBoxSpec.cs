/*
 * Edits a selection of type IEnumerable<T> drawn from a fixed item list, shown as a
 * CheckBoxListWithSelectAll. Height, KeyBinding and TextBinding configure it fluently.
 * CreateInnerControl builds the list with the bindings and items. UpdateInnerControl pushes the
 * current value, height and editability, then subscribes OnSelectionChanged so user edits return
 * through SetValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Properties;

namespace Zenranix.Modeler.UIFramework;

public class CheckedListBoxSpec<T> : FluentPropertySpec<IEnumerable<T>, CheckedListBoxSpec<T>>
{
    private readonly IEnumerable<T> items;

    private int height;
    private IIndirectBinding<string> itemKeyBinding;
    private IIndirectBinding<string> itemTextBinding;

    protected override PropertyKind Kind => PropertyKind.Editable;

    internal override bool StretchVertically => IsResizable;

    public CheckedListBoxSpec(LocalizableString name, IEnumerable<T> items) : base(name)
    {
        this.items = items;
        height = CheckBoxListStyling.CHECK_BOX_LIST_DEFAULT_HEIGHT;
    }

    public CheckedListBoxSpec<T> Height(int newHeight)
    {
        height = newHeight;
        return this;
    }

    public CheckedListBoxSpec<T> KeyBinding(IIndirectBinding<string> binding)
    {
        itemKeyBinding = binding;
        return this;
    }

    public CheckedListBoxSpec<T> TextBinding(IIndirectBinding<string> binding)
    {
        itemTextBinding = binding;
        return this;
    }

    protected override bool InnerEquals(PropertySpec<IEnumerable<T>> other)
    {
        // Only the item sequences are compared, in order: lists [a, b] and [b, a] differ, while a
        // different height or binding does not.
        return other is CheckedListBoxSpec<T> spec && items.SequenceEqual(spec.items);
    }

    internal override Control CreateInnerControl(IUIFrameworkControlInner propertiesControl)
    {
        var result = new CheckBoxListWithSelectAll<T>();
        // Bindings are set only when given, leaving the list's own defaults otherwise.
        if (itemKeyBinding != null)
        {
            result.ItemKeyBinding = itemKeyBinding;
        }

        if (itemTextBinding != null)
        {
            result.ItemTextBinding = itemTextBinding;
        }

        result.Items = items;

        return result;
    }

    private void OnSelectionChanged(object sender, EventArgs e)
    {
        var list = (CheckBoxListWithSelectAll<T>)sender;
        SetValue(list.SelectedItems);
    }

    internal override void UpdateInnerControl(IUIFrameworkControlInner propertiesControl, Control innerControl, FormElement oldElement)
    {
        var list = (CheckBoxListWithSelectAll<T>)innerControl;
        // When the control is reused from another spec of this type, that spec's handler is
        // removed so only one spec receives selection changes.
        if (oldElement is CheckedListBoxSpec<T> oldList)
        {
            list.SelectionChanged -= oldList.OnSelectionChanged;
        }

        // The value is pushed before subscribing, so writing it into the list does not call
        // SetValue back through this spec.
        list.SelectedItems = GetValue();
        list.Height = height;
        list.Enabled = editable;
        list.SelectionChanged += OnSelectionChanged;
    }

    protected override void DisposeInnerFormElement(Control innerControl)
    {
        ((CheckBoxListWithSelectAll<T>)innerControl).SelectionChanged -= OnSelectionChanged;
        base.DisposeInnerFormElement(innerControl);
    }
}
