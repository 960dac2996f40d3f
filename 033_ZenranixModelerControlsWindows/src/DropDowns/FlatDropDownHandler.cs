/*
 * Eto drop-down handler for FlatDropDown. It swaps the base WPF combo box for a FlatComboBox, then
 * maps the Eto colours, the arrow flag and the border switch onto it. Colour properties convert
 * with ToWpfBrush when set and ToEtoColor when read.
 */
using System;
using Eto.Forms;
using Eto.Wpf;
using Eto.Wpf.Forms;
using Eto.Wpf.Forms.Controls;
using Zenranix.Modeler.Controls.DropDowns;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.Controls.Windows.DropDowns
{
    [PlatformHandler(typeof(FlatDropDown.IFlatDropDownHandler))]
    public class FlatDropDownHandler :
        DropDownHandler<EtoComboBox, FlatDropDown, DropDown.ICallback>,
        FlatDropDown.IFlatDropDownHandler
    {
        private FlatComboBox WpfComboBox => (FlatComboBox)Control;

        public FlatDropDownHandler()
        {
            // The ItemTemplate is copied from the combo box present before the swap, so items keep
            // the same rendering. The new control needs its own SelectionChanged subscription to
            // pass selection changes to the Eto callback.
            var oldConrol = Control;
            // Rounded corners are turned off whenever Styling.UseLegacyStyles is true.
            Control = new FlatComboBox {Handler = this, ItemTemplate = oldConrol.ItemTemplate, RoundedCorners = !Styling.UseLegacyStyles};
            Control.SelectionChanged += (sender, e) =>
            {
                Callback.OnSelectedIndexChanged(Widget, EventArgs.Empty);
            };
        }

        public override global::Eto.Drawing.Color TextColor {
            get => Control.Foreground.ToEtoColor();
            set => Control.Foreground = value.ToWpfBrush();
        }
        public override global::Eto.Drawing.Color BackgroundColor {
            get => Control.Background.ToEtoColor();
            set => Control.Background = value.ToWpfBrush();
        }

        public global::Eto.Drawing.Color MouseOverBackgroundColor
        {
            get => WpfComboBox.MouseOverBackground.ToEtoColor();
            set => WpfComboBox.MouseOverBackground = value.ToWpfBrush();
        }

        public global::Eto.Drawing.Color MouseDownBackgroundColor
        {
            get => WpfComboBox.MouseDownBackground.ToEtoColor();
            set => WpfComboBox.MouseDownBackground = value.ToWpfBrush();
        }

        public bool ArrowUp
        {
            get => WpfComboBox.ArrowUp;
            set => WpfComboBox.ArrowUp = value;
        }

        public override bool ShowBorder
        {
            // Only the bottom edge is checked, so a thickness of (0,0,0,2) reads as shown and
            // (1,1,1,0) reads as hidden. Setting writes a uniform 1 or 0 to every side.
            get => Control.BorderThickness.Bottom > 0.0;
            set => Control.BorderThickness = value ? new System.Windows.Thickness(1) : new System.Windows.Thickness(0);
        }
    }
}
