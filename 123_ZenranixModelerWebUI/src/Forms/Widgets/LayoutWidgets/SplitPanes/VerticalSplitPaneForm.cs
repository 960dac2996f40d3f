/*
 * Properties form for a vertical split pane; all controls come from SplitPaneForm.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.SplitPanes
{
    internal class VerticalSplitPaneForm : SplitPaneForm<VerticalSplitPane, VerticalSplitPaneView>
    {
        public VerticalSplitPaneForm(VerticalSplitPaneView obj) : base(obj)
        {
        }
    }
}
