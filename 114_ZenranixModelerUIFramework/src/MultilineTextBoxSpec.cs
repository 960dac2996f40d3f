/*
 * Text property spec whose control is a multiline TextArea rather than its base's single-line
 * TextBox. The height is fixed from the requested row count and font. The spec is resizable from
 * construction and stretches vertically while it stays resizable. An optional monospace font is
 * applied during initialisation, and updates to a read-only area put the caret back where it was.
 * Two specs are equal only if their row counts also match.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls.TextBoxes;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Utility;
using TextArea = Zenranix.Modeler.Controls.TextBoxes.TextArea;

namespace Zenranix.Modeler.UIFramework
{
    public class MultilineTextBoxSpec : TextBoxSpec
    {
        private readonly int? numberOfRows;
        private readonly bool monospaceFont;
        private const int VERTICAL_PADDING = 12;

        public MultilineTextBoxSpec(LocalizableString name, int? numberOfRows, int? maxLength, bool monospaceFont, bool rebuildContentsOnTextChange = false) : base(name, maxLength, rebuildContentsOnTextChange)
        {
            this.numberOfRows = numberOfRows;
            this.monospaceFont = monospaceFont;
            // Turned on here, so StretchVertically is true unless a caller later switches resizing
            // off.
            SetResizable(true);
        }

        internal override bool StretchVertically => IsResizable;

        protected override Eto.Forms.TextControl CreateTextControl()
        {
            TextArea textArea = new TextArea
            {
                MaxLength = MaxLength ?? 0,
                AcceptsTab = false
            };
            InitTextControl(textArea);

            // Example: 5 rows in monospace give 15 × 5 + 12 = 87 pixels; with no row count the
            // height stays -1 and is left to the layout.
            int lineHeight = monospaceFont ? 15 : 14;
            textArea.Size = new Eto.Drawing.Size(-1, numberOfRows != null ? (lineHeight * numberOfRows.Value) + VERTICAL_PADDING : -1);
            return textArea;
        }

        protected override PropertyKind Kind => PropertyKind.MultilineText;

        protected override void InitTextControl(TextControl textControl)
        {
            // The base sets the ID first; the font is only replaced for monospace, otherwise the
            // control keeps its default font.
            base.InitTextControl(textControl);
            
            if (monospaceFont) {
                textControl.Font = Theming.FontScheme.MonospaceFont;
            }
        }

        protected override void SelectAll(TextControl textControl)
        {
            ((TextArea)textControl).SelectAll();
        }

        protected override void SetEditability(TextControl textControl, bool isEditable)
        {
            TextArea textArea = (TextArea)textControl;
            textArea.ReadOnly = !isEditable;
            TextBoxStyling.SetReadOnlyBackgroundColor(textArea, isEditable);
        }

        protected override bool InnerEquals(PropertySpec<string> otherPropertySpec)
        {
            // The base comparison covers the maximum length; the monospace flag is not compared.
            return base.InnerEquals(otherPropertySpec) &&
                   otherPropertySpec is MultilineTextBoxSpec otherMultilineTextBoxSpec && otherMultilineTextBoxSpec.numberOfRows == numberOfRows;
        }

        protected override void SetControlValue(TextControl textControl, string value)
        {
            if (IsEditable)
            {
                base.SetControlValue(textControl, value);
            }
            else
            {
                // The setter added a newline, which would cause our caret pos to be off. 
                // We add back the old caret pos afterwards.
                TextArea textArea = (TextArea)textControl;
                // Read before the base setter runs, then restored, so a read-only area keeps its
                // scroll and caret position across refreshes.
                int caretIndex = textArea.CaretIndex;
                base.SetControlValue(textControl, value);
                textArea.CaretIndex = caretIndex;
            }
        }
    }
}
