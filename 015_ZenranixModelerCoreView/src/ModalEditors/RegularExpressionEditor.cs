/*
 * Shows a regular expression in two multi-line text boxes, one for its documentation and one for
 * the expression. Every text change is written straight back to the object. Both boxes are
 * read-only when the base control reports that the object is not editable.
 */
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.RegularExpressions;

namespace Zenranix.Modeler.Core.View.ModalEditors
{
    /// <summary>
    /// Modal editor of a regular expression (RegularExpressionViewProvider): its documentation and
    /// its expression, written to the document as they are edited; read-only in a module that is
    /// not editable.
    /// </summary>
    internal sealed class RegularExpressionEditor : ModalEditorControl
    {
        private readonly RegularExpression regularExpression;
        private readonly TextBox documentationTextBox;
        private readonly TextBox expressionTextBox;

        public RegularExpressionEditor(RegularExpression regularExpression) : base(regularExpression)
        {
            this.regularExpression = regularExpression;

            documentationTextBox = CreateTextBox(regularExpression.Documentation, 80);
            // Each keystroke assigns the property, so the object always holds the box's current
            // text.
            documentationTextBox.TextChanged += (sender, args) => this.regularExpression.Documentation = documentationTextBox.Text;
            expressionTextBox = CreateTextBox(regularExpression.RegEx, 160);
            expressionTextBox.TextChanged += (sender, args) => this.regularExpression.RegEx = expressionTextBox.Text;

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 4 };
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            // The documentation row is fixed at the box height plus 6, which is 86 for the height
            // of 80; the expression row below takes all remaining space.
            layout.RowStyles.Add(new RowStyle(SizeType.Absolute, documentationTextBox.Height + 6));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            layout.Controls.Add(new Label { Text = "Documentation", AutoSize = true }, 0, 0);
            layout.Controls.Add(documentationTextBox, 0, 1);
            layout.Controls.Add(new Label { Text = "Expression", AutoSize = true }, 0, 2);
            layout.Controls.Add(expressionTextBox, 0, 3);
            Controls.Add(layout);
            // The initial height is 80 + 160 + 60 = 300.
            Height = documentationTextBox.Height + expressionTextBox.Height + 60;
        }

        /// <summary>
        /// Reads Editable from the base class, which has already been constructed because
        /// base(regularExpression) runs before this constructor body; a null text shows as empty.
        /// </summary>
        private TextBox CreateTextBox(string text, int height)
        {
            return new TextBox
            {
                Multiline = true,
                ScrollBars = ScrollBars.Vertical,
                Dock = DockStyle.Fill,
                Height = height,
                Text = text ?? string.Empty,
                ReadOnly = !Editable,
            };
        }

        /// <summary>
        /// Focus always goes to the expression box, whatever focusInfo asks for.
        /// </summary>
        public override void FocusElement(FocusInfo focusInfo)
        {
            expressionTextBox.Select();
        }
    }
}
