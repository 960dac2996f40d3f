/*
 * Enum of three choices, each with a DescriptionAttribute sentence saying whether conditions are
 * updated and the check box ticked; with no access modifier it is internal.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Core.View.Enumerations
{
    enum UpdateConditions
    {
        [Description("Update conditions; do not tick the editable/visible check box")]
        UpdateDoNotTick,

        [Description("Update conditions; tick the editable/visible check box")]
        UpdateAndTick,

        [Description("Do not update; fix resulting errors by hand")]
        DoNotUpdate
    }
}
