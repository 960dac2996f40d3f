using Eto.Forms;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// This interface defines an internal document and a drag source method for that document.
    /// Any drag event outside the application will convert the document to a CRC formatted file (xml) and handle dragDrop operation if specified.
    /// For internal drag events for this document conversion to file will not happen which has performance improvements.
    /// Microflow and nanoflow drag events are using the IDraggable abstraction.
    /// </summary>
    public interface IDraggable
    {
        /// <summary>
        /// Returns an information why a drop can not be executed at a specific position. The ontology is as follows:
        /// - null: Dragging is allowed at this position
        /// - "": Dragging is not allowed at this position, but the reason is already apparent from the visual feedback, so no further information to the user.
        /// - Any other text: Dragging is not allowed at this position, after hovering for a while display an additional text to the user.
        /// </summary>
        LocalizableString Description { get; }

        /// <summary>
        /// Whether the dragged document may be dropped on dropTarget. When refused, Description
        /// gives the reason, following the null / empty / text rule above.
        /// </summary>
        bool CanHandle(IDocumentObject dropTarget);

        /// <summary>
        /// Receives the Eto drag event so the handler can read the dragged data for the drop.
        /// </summary>
        void OnDrop(IDocumentObject dropTarget, DragEventArgs args);
    }
}
