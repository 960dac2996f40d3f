/*
 * A horizontal header strip holding one trimming label that expands to fill it; Text reads and
 * writes the label directly.
 */
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Labels;

namespace Zenranix.Modeler.Controls.Containers
{
    public class FlatExpanderHeader : StackLayout
    {
        [UsedImplicitly]
        public string Text { get => label.Text; set => label.Text = value; }
        /// <summary>
        /// The field initializer creates the label, so it exists before the constructor adds it.
        /// </summary>
        private readonly TrimmingLabel label = new TrimmingLabel { Style = FlatExpanderStyling.HEADER_LABEL_STYLE };

        public FlatExpanderHeader()
        {
            Style = FlatExpanderStyling.HEADER_STYLE;
            Items.Add(new StackLayoutItem(label, true));
        }
    }
}
