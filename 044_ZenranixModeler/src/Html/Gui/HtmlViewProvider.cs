/*
 * Exported to MEF as the factory that creates new HtmlView controls already docked to fill their
 * parent.
 */
using System.ComponentModel.Composition;
using System.Windows.Forms;
using Zenranix.Modeler.Core.Gui;

namespace Zenranix.Modeler.Html.Gui
{
    [Export(typeof(IHtmlViewProvider))]
    class HtmlViewProvider : IHtmlViewProvider
    {
        public IHtmlView CreateHtmlView()
        {
            return new HtmlView { Dock = DockStyle.Fill };
        }
    }
}
