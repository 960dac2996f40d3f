/*
 * Modal dialog for editing a microflow expression as text. The constructor builds an expression
 * language from the given context, hands it to the editor control and puts the expected types in
 * the title. The expression is parsed from the text only when OK is pressed. Cancelling leaves
 * Expression null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.Microflows
{
    public class EditExpressionForm : ModelerForm
    {
        private MicroflowExpression expression;

        private IContainer components;
        private Button btnOk;
        private Button btnCancel;
        private TextEditorControl txtMessage;
        private Button btnHelp;

        public EditExpressionForm(string title, IMicroflowExpressionContext context, MicroflowExpression initialValue)
        {
            this.InitializeComponent();
            this.btnHelp.Image = Icons.Help;
            MicroflowExpressionLanguage language = new MicroflowExpressionLanguage(context);
            string expectedTypes = language.ExpectedTypes;
            bool hasExpectedTypes = !string.IsNullOrEmpty(expectedTypes);
            // When the context lists expected types, they are appended in brackets. The title
            // "Condition" with types "Boolean" becomes "Condition (Boolean)".
            Text = title + (hasExpectedTypes ? " (" + expectedTypes + ")" : "");
            txtMessage.SetLanguage(language);
            // A null initial value opens an empty editor.
            txtMessage.Text = (initialValue?.ToString() ?? "");
        }

        public MicroflowExpression Expression
        {
            get
            {
                // Stays null unless PressOK ran. Callers should read it only after an OK result.
                return this.expression;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.PressOK();
        }

        private void PressOK()
        {
            // The text is parsed only at this point, so the editor may hold invalid text until the
            // user confirms.
            this.expression = MicroflowExpression.FromString(txtMessage.Text);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        protected override string GetHelpPageName()
        {
            return "microflow-expressions";
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            this.OpenHelpPage();
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never creates components, so this null check keeps Dispose from
            // failing.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The editor is anchored on all four sides and grows with the form. OK and Cancel are
        /// anchored bottom-right and Help bottom-left. Cancel is registered as CancelButton, so
        /// Escape closes the dialog without setting Expression.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.txtMessage = new TextEditorControl();
            this.btnHelp = new Button();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.DialogResult = DialogResult.Cancel;
            this.btnOk.Location = new Point(355, 306);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(436, 306);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // txtMessage
            // 
            this.txtMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtMessage.BackColor = SystemColors.Control;
            this.txtMessage.Location = new Point(6, 6);
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.Size = new Size(505, 294);
            this.txtMessage.TabIndex = 0;
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnHelp.ImageAlign = ContentAlignment.BottomCenter;
            this.btnHelp.Location = new Point(6, 306);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new Size(26, 23);
            this.btnHelp.TabIndex = 5;
            this.btnHelp.TextAlign = ContentAlignment.TopCenter;
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new EventHandler(this.btnHelp_Click);
            // 
            // EditExpressionForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(517, 335);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.txtMessage);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Name = "EditExpressionForm";
            this.Text = "Form title is set in constructor! Really, I promise!";
            this.ResumeLayout(false);
        }
    }
}
