using Zenranix.Modeler.Common;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Pages
{
    /// <summary>
    /// The intent of this interface is to eliminate virtual properties or casting for simple cases only.
    /// It's allowed only for properties that doesn't have to check empty string.
    /// </summary>
    public interface IPage : ISecuredDocument, IFormWithLayout
    {
        #region Main constructed properties

        /// <summary>
        /// Get-only here, so callers going through IPage can read the title but cannot replace the
        /// Text object.
        /// </summary>
        Text TitleText { get; }

        #endregion
    }
}
