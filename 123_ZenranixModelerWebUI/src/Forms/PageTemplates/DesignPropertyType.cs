using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Underscore;
using Zenranix.Modeler.Utility.Internationalization;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Resources;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates {
    /// <summary>
    /// Editor control used for a design property.
    /// </summary>
    public enum DesignPropertyType {
        DropDown,
        Toggle,
        ColorPicker,
        Spacing,
        ToggleButtonGroup
    }
}
