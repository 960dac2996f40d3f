using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;

namespace Zenranix.Modeler.WebUI.WebPageEditors
{
    /// <summary>
    /// Pieces the page editors share.
    /// </summary>
    public static class PageEditorUtil
    {
        /// <summary>
        /// A toolbar label that names the kind of document being edited (page, layout, snippet...)
        /// with its icon.
        /// </summary>
        public static ToolStripLabel CreateDocumentTypeToolStripLabel(IFormBase form, IIconManager iconManager)
        {
            return new ToolStripLabel(((NamedDocument)form).DocumentType.Name, iconManager.GetLegacyIcon(form));
        }
    }
}
