// The in-place caption of a view whose text is a client template (the dynamic text plugin widget's caption), written from its caller.
using System.Drawing;
using Zenranix.Modeler.FormEditorControls.Captions;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;

namespace Zenranix.Modeler.WebUI.PluginWidgets.CoreWidgets
{
    /// <summary>
    /// Shows the template text of a client template in the current language and writes an edit
    /// back to it; its size is the text's size in the caption font within a given width.
    /// </summary>
    public abstract class ClientTemplateCaption<TView> : EditableCaption<TView>
    {
        private const string EMPTY_CAPTION = "(Empty caption)";

        protected ClientTemplateCaption(TView view) : base(view)
        {
        }

        protected abstract ClientTemplate ClientTemplate { get; }

        public override string CaptionText
        {
            get
            {
                var text = ClientTemplate?.Template ?? "";
                return text == "" ? EMPTY_CAPTION : text;
            }
        }

        public override string EditableCaptionText
        {
            get { return ClientTemplate?.Template ?? ""; }
            set
            {
                if (ClientTemplate?.TemplateText != null)
                {
                    ClientTemplate.TemplateText.CurrentText = value;
                }
            }
        }

        /// <summary>
        /// The size the caption text takes when wrapped (if multi-line) to maxWidth.
        /// </summary>
        public Size CalculateSize(Graphics graphics, int maxWidth)
        {
            var size = CaptionMultiline
                ? graphics.MeasureString(CaptionText, CaptionFont, maxWidth < 1 ? 1 : maxWidth)
                : graphics.MeasureString(CaptionText, CaptionFont);
            return new Size((int)System.Math.Ceiling(size.Width), (int)System.Math.Ceiling(size.Height));
        }
    }
}
