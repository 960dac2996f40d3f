using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Layouts
{
    /// <summary>
    /// The intent of this interface is to eliminate virtual properties or casting for simple cases only.
    /// It's allowed only for properties that doesn't have to check empty string.
    /// </summary>
    public interface ILayout : IFormWithLayout
    {
        #region Main constructed properties

        Widgets.Widget Widget { get; set; }

        PlaceholderIdentifier MainPlaceholderId { get; set; }

        PlaceholderIdentifier AcceptButtonPlaceholderId { get; set; }

        PlaceholderIdentifier CancelButtonPlaceholderId { get; set; }

        #endregion

        #region Fixed and virtual properties

        /// <summary>
        /// Read-only members: implementers compute or fix these values. Only the four members above
        /// can be set through this interface.
        /// </summary>
        LayoutIdentifier Identifier { get; }

        LayoutType LayoutType { get; }

        bool HasMasterLayout { get; }

        bool UseMainPlaceholderForPopups { get; }

        Navigation.DeviceType OldDeviceType { get; }

        #endregion
    }
}
