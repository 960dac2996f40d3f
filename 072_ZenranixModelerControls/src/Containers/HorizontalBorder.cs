/*
 * A panel whose look comes entirely from its assigned style.
 */
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Containers
{
    public class HorizontalBorder : Panel
    {
        public HorizontalBorder()
        {
            Style = "HorizontalBorderStyle";
        }
    }
}
