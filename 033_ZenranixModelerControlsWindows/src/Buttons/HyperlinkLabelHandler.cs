/*
 * Swaps the WPF label made by the base label handler for a HandledEtoLabel that is linked back to
 * this handler, has no padding, and keeps the original access text.
 */
using System.Windows;
using System.Windows.Controls;
using Eto.Forms;
using Eto.Wpf.Forms.Controls;
using static Zenranix.Modeler.Controls.Buttons.HyperlinkLabel;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.Controls.Windows.Buttons
{
    [PlatformHandler(typeof(IHyperlinkLabelHandler))]
    public class HyperlinkLabelHandler : LabelHandler, IHyperlinkLabelHandler
    {
        public HyperlinkLabelHandler()
        {
            var text = Control.Content as AccessText;
            // The AccessText is detached from the old label first, because a WPF element can have
            // only one logical parent at a time.
            Control.Content = null;
            Control = new HandledEtoLabel
            {
                Handler = this,
                Padding = new Thickness(0),
                Content = text
            };
            // The label targets itself, so its access key moves focus to the label.
            Control.Target = Control;
        }
    }

    public class HandledEtoLabel : EtoLabel
    {
    }
}
