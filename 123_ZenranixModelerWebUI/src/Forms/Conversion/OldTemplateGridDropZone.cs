/*
 * Legacy drop zone stored as Forms "TemplateGridDropZone", whose container is a TemplateGrid;
 * everything else comes from OldDropZone.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.TemplateGrids;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Conversion
{
    [ModelClass("Forms", "TemplateGridDropZone")]
    [UsedImplicitly]
    public class OldTemplateGridDropZone : OldDropZone
    {
        public OldTemplateGridDropZone(TemplateGrid container) : base(container)
        {
        }
    }
}
