using Eto.Wpf;
using Eto.Wpf.Forms.Controls;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.Controls.Windows.Containers
{
    /// <summary>
    /// Swaps in a FlatExpander so the colour setters have properties to write to.
    /// </summary>
    [PlatformHandler(typeof(Zenranix.Modeler.Controls.Containers.FlatExpander.IFlatExpanderHandler))]
    public class FlatExpanderHandler :
        ExpanderHandler,
        Zenranix.Modeler.Controls.Containers.FlatExpander.IFlatExpanderHandler
    {
        /// <summary>
        /// Cast holds only because the constructor sets Control to a FlatExpander.
        /// </summary>
        private FlatExpander WpfExpander => (FlatExpander)Control;

        public FlatExpanderHandler()
        {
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
    }
}
