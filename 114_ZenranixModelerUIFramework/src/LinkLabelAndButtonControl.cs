using System.Drawing;
using System.Windows.Forms;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// A link label with a button to its right: the WinForms control that LinkLabelAndButtonSpec hosts in its row.
    /// </summary>
    internal class LinkLabelAndButtonControl : UserControl
    {
        public LinkLabelAndButtonControl()
        {
            Button = new Button { Dock = DockStyle.Right, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            LinkLabel = new LinkLabel { Dock = DockStyle.Fill, AutoEllipsis = true, TextAlign = ContentAlignment.MiddleLeft };
            // Added in this order so that the docked button takes its width first and the label fills the rest.
            Controls.Add(LinkLabel);
            Controls.Add(Button);
            Height = Button.Height;
        }

        public LinkLabel LinkLabel { get; }

        public Button Button { get; }
    }
}
