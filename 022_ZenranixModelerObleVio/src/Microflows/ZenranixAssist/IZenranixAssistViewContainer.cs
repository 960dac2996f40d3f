// The contract between the microflow editor (076 MicroflowEditor) and the Logic Bot canvas view of this part;
// written here, in the namespace its callers use, as 076 declares it.
using System.Windows.Forms;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows.ZenranixAssist
{
    /// <summary>
    /// The canvas hosting the assist panel, also handling selection.
    /// </summary>
    public interface IZenranixAssistViewContainer : ISelectionHandler
    {
        IMicroflowBase Microflow { get; }

        Location MouseLocation { get; }

        bool IsIdle { get; }

        bool ShowSuggestionPoints { get; }

        void Invalidate();

        void ShowContextMenu(ContextMenuStrip contextMenu, Location location);

        /// <summary>
        /// Checked before the assist panel offers its features.
        /// </summary>
        bool CanUseZenranixAssist();
    }
}
