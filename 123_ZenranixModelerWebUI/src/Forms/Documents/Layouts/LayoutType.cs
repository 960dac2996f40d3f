using System.ComponentModel;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Layouts {
    public enum LayoutType {
        Responsive,
        [Description("Tablet specific")]
        Tablet,
        [Description("Phone specific")]
        Phone,
        [Description("Modal pop-up")]
        ModalPopup,
        [Description("Pop-up")]
        Popup,
        /// <summary>
        /// The type of the layouts made before layouts had a type (LayoutTypeConversion).
        /// </summary>
        Legacy,
    }

    /// <summary>
    /// Layout kinds that native clients support.
    /// </summary>
    public enum NativeLayoutType {
        Default,
        [Description("Pop-up")]
        Popup
    }
}
