/*
 * Legacy drop zone stored as Forms "DataViewDropZone", whose container is a DataView; everything
 * else comes from OldDropZone.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Conversion
{
    [UsedImplicitly]
    [ModelClass("Forms", "DataViewDropZone")]
    public class OldDataViewDropZone : OldDropZone
    {
        public OldDataViewDropZone(DataView container) : base(container)
        {
        }
    }
}
