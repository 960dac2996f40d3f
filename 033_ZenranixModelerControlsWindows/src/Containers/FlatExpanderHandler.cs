/*
 * Eto platform handler that creates a FlatExpander as its WPF control and maps the cross-platform
 * colour and padding properties onto it. Colours are converted with ToWpfBrush on the way in and
 * ToEtoColor on the way out. The border thickness is converted by hand between Eto Padding and WPF
 * Thickness.
 */
using Eto.Wpf;
using Eto.Wpf.Forms.Controls;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.Controls.Windows.Containers
{
    [PlatformHandler(typeof(Zenranix.Modeler.Controls.Containers.FlatExpander.IFlatExpanderHandler))]
    public class FlatExpanderHandler :
        ExpanderHandler,
        Zenranix.Modeler.Controls.Containers.FlatExpander.IFlatExpanderHandler
    {
        /// <summary>
        /// The constructor assigns a FlatExpander to Control, so this cast holds as long as Control
        /// is not replaced with another type.
        /// </summary>
        private FlatExpander WpfExpander => (FlatExpander)Control;

        public FlatExpanderHandler()
        {
            // Setting Handler links the new WPF control back to this handler.
            Control = new FlatExpander{ Handler = this };
        }

        public global::Eto.Drawing.Color HeaderBackgroundColor
        {
            get => WpfExpander.HeaderBackgroundColor.ToEtoColor();
            set => WpfExpander.HeaderBackgroundColor = value.ToWpfBrush();
        }

        public global::Eto.Drawing.Color ContentBackgroundColor
        {
            get => WpfExpander.ContentBackgroundColor.ToEtoColor();
            set => WpfExpander.ContentBackgroundColor = value.ToWpfBrush();
        }

        public global::Eto.Drawing.Color HeaderBorderColor
        {
            get => WpfExpander.HeaderBorderColor.ToEtoColor();
            set => WpfExpander.HeaderBorderColor = value.ToWpfBrush();
        }

        public global::Eto.Drawing.Color HeaderHoverBorderColor
        {
            get => WpfExpander.HeaderHoverBorderColor.ToEtoColor();
            set => WpfExpander.HeaderHoverBorderColor = value.ToWpfBrush();
        }

        public global::Eto.Drawing.Color HeaderActiveBorderColor
        {
            get => WpfExpander.HeaderActiveBorderColor.ToEtoColor();
            set => WpfExpander.HeaderActiveBorderColor = value.ToWpfBrush();
        }

        public global::Eto.Drawing.Padding HeaderBorderThickness
        {
            get
            {
                var thickness = WpfExpander.HeaderBorderThickness;
                // WPF Thickness holds doubles and Eto Padding holds ints, so each side is
                // truncated toward zero. A side of 1.7 reads back as 1, and a set/get round trip
                // keeps only whole units.
                return new global::Eto.Drawing.Padding((int)thickness.Left, (int)thickness.Top, (int)thickness.Right, (int)thickness.Bottom);
            }
            set => WpfExpander.HeaderBorderThickness = new System.Windows.Thickness(value.Left, value.Top, value.Right, value.Bottom);
        }
    }
}
