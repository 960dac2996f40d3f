/*
 * Properties form for a horizontal split pane; every control comes from SplitPaneForm, which works
 * on the pane through the given view.
 */
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.SplitPanes;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.SplitPanes
{
    internal class HorizontalSplitPaneForm : SplitPaneForm<HorizontalSplitPane, HorizontalSplitPaneView>
    {
        public HorizontalSplitPaneForm(HorizontalSplitPaneView obj)
            : base(obj)
        {
        }
    }
}
