/*
 * Lists five kinds of design property: drop-down, toggle, color picker, spacing and toggle button
 * group.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates {
    public enum DesignPropertyType {
        DropDown,
        Toggle,
        ColorPicker,
        Spacing,
        ToggleButtonGroup
    }
}
