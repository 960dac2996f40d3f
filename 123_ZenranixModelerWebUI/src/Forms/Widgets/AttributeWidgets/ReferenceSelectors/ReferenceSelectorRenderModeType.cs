/*
 * Model enum for how a reference selector renders; the Description labels show Form as "Page" and
 * DropDown as "Drop-down".
 */
using System.ComponentModel;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors
{
    [ModelEnum("Forms", "ReferenceSelectorRenderModeType")]
    public enum ReferenceSelectorRenderModeType
    {
        [Description("Page")]
        Form,

        [Description("Drop-down")]
        DropDown
    }
}
