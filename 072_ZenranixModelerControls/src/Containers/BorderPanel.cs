/*
 * Panel that takes the default border style when constructed and can wrap a given control as its
 * content.
 */
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Containers
{
    public class BorderPanel : Panel
    {
        public BorderPanel()
            : base()
        {
            this.Style = ContainerStyling.DEFAULT_BORDER_STYLE;
        }

        public BorderPanel(Control content)
            : this()
        {
            this.Content = content;
        }
    }
}
