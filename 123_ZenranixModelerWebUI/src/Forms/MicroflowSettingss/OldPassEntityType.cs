/*
 * Model enum registered as Forms PassEntityType with values None, Entity and AllPages; only the
 * first two are marked UsedImplicitly.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.MicroflowSettingss
{
    [ModelEnum("Forms", "PassEntityType")]
    public enum OldPassEntityType {
        
        [UsedImplicitly]
        None,

        [UsedImplicitly]
        Entity,

        AllPages
    } ;
}
