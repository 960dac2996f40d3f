/*
 * Legacy drop zone stored as Reports "ReportPaneDropZone", whose container is a ReportPane;
 * everything else comes from OldDropZone.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.ReportPanes;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Conversion
{
    [UsedImplicitly]
    [ModelClass("Reports", "ReportPaneDropZone")]
    public class OldReportPaneDropZone : OldDropZone
    {
        public OldReportPaneDropZone(ReportPane container) : base(container)
        {
        }
    }
}
