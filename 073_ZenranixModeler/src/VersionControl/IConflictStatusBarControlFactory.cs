using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Status bar appearance for each opened conflict.
    /// </summary>
    public interface IConflictStatusBarControlFactory
    {
        /// <summary>
        /// Returns an empty Option when the document needs no conflict status bar.
        /// </summary>
        Option<Control> CreateStatusBarControl(IDocument document);
    }
}
