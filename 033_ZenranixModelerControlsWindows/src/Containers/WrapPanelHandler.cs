/*
 * Wraps a native WPF WrapPanel as the container for an Eto WrapPanel widget. The Items collection
 * keeps the Eto controls and the WPF children in step. Each add, replace, remove or clear on Items
 * applies the same change to the panel's children. Spacing is applied as a margin of half its
 * value around every child, both when an item is added and when spacing changes later.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Eto.Drawing;
using Eto.Forms;
using Eto.Wpf;
using Eto.Wpf.Drawing;
using Eto.Wpf.Forms;
using static Zenranix.Modeler.Controls.Containers.WrapPanel;
using Zenranix.Modeler.Utility.Gui;
using Control = Eto.Forms.Control;
using Orientation = Eto.Forms.Orientation;

namespace Zenranix.Modeler.Controls.Windows.Containers
{
    [PlatformHandler(typeof(IWrapPanelHandler))]
    public class WrapPanelHandler : WpfContainer<System.Windows.Controls.WrapPanel, Zenranix.Modeler.Controls.Containers.WrapPanel, Control.ICallback>, IWrapPanelHandler
    {
        private readonly System.Windows.Controls.WrapPanel wrapPanel;

        public IList<Control> Items { get; }

        public Orientation Orientation
        {
            set
            {
                // Any value other than Vertical maps to horizontal wrapping.
                wrapPanel.Orientation = value == Orientation.Vertical
                    ? System.Windows.Controls.Orientation.Vertical
                    : System.Windows.Controls.Orientation.Horizontal;
            }
        }

        private int spacing;
        public int Spacing
        {
            get
            {
                return spacing;
            }
            set
            {
                spacing = value;
                // With half the spacing on every side, neighbours end up a full spacing apart. For
                // example, spacing 10 gives margins of 5 and a gap of 10. Dividing by 2.0 keeps
                // odd values exact, so 7 gives 3.5.
                foreach (FrameworkElement child in wrapPanel.Children)
                    child.Margin = new Thickness(spacing / 2.0);
            }
        }

        public override Color BackgroundColor
        {
            get { return wrapPanel.Background.ToEtoColor(); }
            set
            {
                wrapPanel.Background = value.ToWpfBrush();
            }
        }

        public WrapPanelHandler()
        {
            wrapPanel = new System.Windows.Controls.WrapPanel();
            Items = new WrapPanelItemCollection { Handler = this, Parent = wrapPanel };
            Control = wrapPanel;
        }

        public override void Remove(FrameworkElement child)
        {
            // The Contains check means that asking to remove an element that is not in the panel
            // does nothing.
            if (wrapPanel.Children.Contains(child))
                wrapPanel.Children.Remove(child);
        }

        private class WrapPanelItemCollection : Collection<Control>
        {
            public WrapPanelHandler Handler { get; set; }
            public System.Windows.Controls.WrapPanel Parent { get; set; }
            protected override void InsertItem(int index, Control item)
            {
                base.InsertItem(index, item);
                var child = item.GetWpfFrameworkElement().ContainerControl;
                child.Margin = new Thickness(Handler.Spacing / 2.0);
                Parent.Children.Add(child);
            }

            protected override void RemoveItem(int index)
            {
                // The WPF element is looked up before base.RemoveItem runs, because after that
                // this[index] refers to a different item or is out of range.
                Handler.Remove(this[index].GetWpfFrameworkElement().ContainerControl);
                base.RemoveItem(index);
            }

            protected override void SetItem(int index, Control item)
            {
                // The old element is captured before base.SetItem overwrites the slot.
                var old = this[index].GetWpfFrameworkElement().ContainerControl;
                base.SetItem(index, item);
                var child = item.GetWpfFrameworkElement().ContainerControl;
                child.Margin = new Thickness(Handler.Spacing / 2.0);
                // The new child takes the old one's place in the panel. If the old child is not
                // found, the new child is appended instead.
                var position = Parent.Children.IndexOf(old);
                if (position >= 0)
                {
                    Parent.Children.RemoveAt(position);
                    Parent.Children.Insert(position, child);
                }
                else
                    Parent.Children.Add(child);
            }

            protected override void ClearItems()
            {
                // The WPF children are removed while the list still holds the items; after
                // base.ClearItems there would be nothing left to enumerate.
                foreach (var item in this)
                    Handler.Remove(item.GetWpfFrameworkElement().ContainerControl);
                base.ClearItems();
            }
        }
    }
}
