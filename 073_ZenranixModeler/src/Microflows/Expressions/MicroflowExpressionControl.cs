/*
 * A user control pairing a text editor, set up with the microflow expression language for the
 * given context, with a button that opens the expression wizard. The editor text is the only
 * stored state: Expression parses it on every read and replaces it on write, and each text change
 * is passed on through TextChangedEvent. A wizard result on OK replaces the whole text.
 */
using System;
using System.Windows.Forms;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.Microflows.Expressions
{
    public class MicroflowExpressionControl : UserControl
    {
        private readonly IMicroflowExpressionContext microflowExpressionContext;
        private readonly ExpressionWizardConfig expressionWizardConfig;
        private System.ComponentModel.IContainer components;
        private TextEditorControl textEditorControl;
        private Button generateButton;

        public event Action<string> TextChangedEvent;

        public MicroflowExpression Expression
        {
            // Parses again on every read, so each call returns a new object built from the current
            // text.
            get { return MicroflowExpression.FromString(textEditorControl.Text); }
            // A null expression clears the editor.
            set { textEditorControl.Text = value?.ToString() ?? ""; }
        }

        public MicroflowExpressionControl(IMicroflowExpressionContext microflowExpressionContext, ExpressionWizardConfig expressionWizardConfig)
        {
            InitializeComponent();
            this.microflowExpressionContext = microflowExpressionContext;
            this.expressionWizardConfig = expressionWizardConfig;
            // Must follow InitializeComponent, which creates the editor.
            textEditorControl.SetLanguage(new MicroflowExpressionLanguage(microflowExpressionContext));
            textEditorControl.TextChangedEvent += ExpressionTextChanged;
        }

        public void ExpressionTextChanged(string text)
        {
            // The event is raised only when it has at least one subscriber.
            if(TextChangedEvent != null)
            {
                TextChangedEvent(text);
            }
        }

        private void generateButton_Click(object sender, EventArgs e)
        {
            // A new dialog for each click, built from the same config and disposed by the using
            // block.
            using (ExpressionWizardForm expressionWizardForm = new ExpressionWizardForm(microflowExpressionContext, expressionWizardConfig)) {
                 if(expressionWizardForm.ShowDialog() == DialogResult.OK)
                 {
                     // The text changes only when the dialog returns OK.
                     textEditorControl.Text = expressionWizardForm.Expression.ToString();
                 }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.textEditorControl = new TextEditorControl();
            this.generateButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textEditorControl
            // 
            this.textEditorControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textEditorControl.BackColor = System.Drawing.SystemColors.Control;
            this.textEditorControl.Location = new System.Drawing.Point(0, 27);
            this.textEditorControl.Name = "textEditorControl";
            this.textEditorControl.Size = new System.Drawing.Size(562, 165);
            this.textEditorControl.TabIndex = 0;
            // 
            // generateButton
            // 
            this.generateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.generateButton.Location = new System.Drawing.Point(438, 0);
            this.generateButton.Name = "generateButton";
            this.generateButton.Size = new System.Drawing.Size(123, 21);
            this.generateButton.TabIndex = 1;
            this.generateButton.Text = "Expression wizard...";
            this.generateButton.UseVisualStyleBackColor = true;
            this.generateButton.Click += new System.EventHandler(this.generateButton_Click);
            // 
            // MicroflowExpressionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.generateButton);
            this.Controls.Add(this.textEditorControl);
            this.Name = "MicroflowExpressionControl";
            this.Size = new System.Drawing.Size(562, 192);
            this.ResumeLayout(false);

        }

    }
}
