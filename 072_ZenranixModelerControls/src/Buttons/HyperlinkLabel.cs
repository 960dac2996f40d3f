/*
 * Label subclass registered with Eto's Handler attribute, whose private property casts the base
 * handler to that handler interface.
 */
using Eto.Drawing;
using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Buttons
{
    [Handler(typeof(HyperlinkLabel.IHyperlinkLabelHandler))]
    public partial class HyperlinkLabel : Label
    {
        private IHyperlinkLabelHandler Handler => (IHyperlinkLabelHandler)base.Handler;
    }
}
