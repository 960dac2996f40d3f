/*
 * A caption that can be edited in place. It supplies the text, font, rectangle, alignment and
 * colours an editor needs to overlay it. It also accepts validated new text and is told when
 * editing starts and stops.
 */
using System.Drawing;

namespace Zenranix.Modeler.FormEditorControls.Captions
{
    public interface IEditableCaption
    {
        bool IsCaptionEditable { get; }
        string CaptionText { get; }
        Font CaptionFont { get; }
        Rectangle CaptionRectangle { get; }
        bool CaptionMultiline { get; }
        ContentAlignment CaptionAlignment { get; }
        string EditableCaptionText { get; set; }
        bool ValidateCaption(string newCaption);
        Color CaptionColor { get; }
        Color CaptionBackColor { get; }
        /// <summary>
        /// Told when the in-place text box opens and when it closes.
        /// </summary>
        void OnStartEditing();
        void OnStopEditing();
    }
}
