using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.EditActions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.Gui;
using Eto.Forms;

namespace Zenranix.Modeler.Microflows
{
    /// <summary>
    /// Editor for one microflow: canvas, edit state and selection handling.
    /// </summary>
    interface IMicroflowEditor : ITabbedEditor, IDockableWindowContent, IBindable, IEditActionHandler, ISelectedObjectProvider, ISelectionHandler
    {
        bool Editable { get; }
        EditState EditState { get; }
        AutoCanvas Canvas { get; }
        MicroflowBase Microflow { get; }
        MicroflowView View { get; }

        /// <summary>
        /// Undoes the changes of the current transaction.
        /// </summary>
        void RollbackTransaction();

        /// <summary>
        /// Find the microflow object at the given location. Flows are NOT taken into account.
        /// </summary>
        /// <param name="location">Location in canvas coordinates to search at.</param>
        /// <param name="objectToIgnore">Object that should not be considered when looking for the object at <see paramref="location"/>.</param>
        IMicroflowObject FindObjectAt(Point location, MicroflowObject objectToIgnore = null);

        void EnterState(EditState newEditState);

        void InvalidateCanvas();

        void SelectPointer();

        /// <summary>
        /// Finds the flow at a canvas location; FindObjectAt skips flows, so both lookups are
        /// needed.
        /// </summary>
        Flow FindFlowAt(Point location);

        void SetCursor(System.Windows.Forms.Cursor cursor);

        void EditSelection();

        void SelectAll();

        void EditCaption(IHasMultilineCaption hasCaption);

        void RenameVariable(object selectedObject);
    }
}
