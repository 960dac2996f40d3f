/*
 * Legacy drop zone stored as Forms "SplitPaneDropZone", whose container is a SplitPane; everything
 * else comes from OldDropZone.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.SplitPanes;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Conversion
{
    [UsedImplicitly]
    [ModelClass("Forms", "SplitPaneDropZone")]
    public class OldSplitPaneDropZone : OldDropZone
    {
        public OldSplitPaneDropZone(SplitPane container) : base(container)
        {
        }
    }
}
