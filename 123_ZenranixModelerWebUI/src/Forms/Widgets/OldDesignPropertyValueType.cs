/*
 * An obsolete enum of five design property value kinds, in a different order from
 * DesignPropertyType: Spacing is 2 here but 3 there, and ColorPicker is 3 here but 2 there.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;

namespace Zenranix.Modeler.WebUI.Forms.Widgets {
    [Obsolete]
    public enum OldDesignPropertyValueType {
        DropDown,
        Toggle,
        Spacing,
        ColorPicker,
        ToggleButtonGroup
    }
}
