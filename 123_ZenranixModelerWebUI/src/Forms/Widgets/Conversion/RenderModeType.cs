/*
 * Model enum choosing between Button and Link rendering; only Link is marked UsedImplicitly.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Conversion
{
    [ModelEnum("Forms", "RenderModeType")]
    public enum RenderModeType
    {
        Button,
        
        [UsedImplicitly]
        Link
    }
}
