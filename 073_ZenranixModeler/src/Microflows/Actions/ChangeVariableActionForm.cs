/*
 * Dialog that edits a change-variable action: which in-scope variable to change and the expression
 * to assign to it. The constructor lists only the scope variables the action accepts, preselects
 * the one matching the current name and sets up the expression editor's language; a new selection
 * rebuilds that language with the chosen variable's context. OK writes the name and expression
 * back in one undoable step, while Cancel closes through the designer-set DialogResult without
 * touching the action.
 */
using System.Linq;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Microflows.Expressions;

namespace Zenranix.Modeler.Microflows.Actions
{
    public class ChangeVariableActionForm : Utility.ModelerForm
    {
        private readonly ChangeVariableAction action;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox grpValue;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnGenerate;
        private Utility.TextEditor.TextEditorControl txtExpression;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox cmbInput;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// Builds the controls only; the action field stays null and the variable list stays empty.
        /// </summary>
        public ChangeVariableActionForm()
        {
            this.InitializeComponent();
            this.InitializeImages();
        }

        public ChangeVariableActionForm(ChangeVariableAction action)
        {
            this.InitializeComponent();
            this.InitializeImages();

            this.action = action;
            // Only variables for which action.IsValid succeeds are offered; if several share the
            // stored name, the last one added ends up selected. Setting SelectedItem here raises
            // cmbInput_SelectedIndexChanged, which needs the action field assigned just above.
            foreach (var item in action.Container.ScopeVariables.Where(v => action.IsValid(v).Successful))
            {
                this.cmbInput.Items.Add(item);
                if (item.Name == action.ChangeVariableName)
                    this.cmbInput.SelectedItem = item;
            }
            // Because this runs after the loop, it replaces the variable-specific language that
            // the selection handler set during preselection.
            this.txtExpression.SetLanguage(new MicroflowExpressionLanguage(action.GetMicroflowExpressionContext()));

            // A null Value shows as an empty editor.
            this.txtExpression.Text = action.Value?.ToString() ?? "";
        }

        private void InitializeImages()
        {
            this.btnHelp.Image = Theming.Icons.Help;
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // Without a selection there is no variable name to store, so the dialog shows an error
            // and stays open.
            if (this.cmbInput.SelectedItem == null)
            {
                Zenranix.Modeler.Utility.Dialogs.Error("Please select a variable first.");
                return;
            }

            // Both assignments run inside one UndoManager.Do call, so they are undone together
            // under one label; the editor text is parsed with FromString as typed.
            Undo.UndoManager.Do(this.action.GetDocument(), "set change variable action", () =>
            {
                this.action.ChangeVariableName = ((Variable)this.cmbInput.SelectedItem).Name;
                this.action.Value = Microflows.Expressions.MicroflowExpression.FromString(this.txtExpression.Text);
            });
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void btnGenerate_Click(object sender, System.EventArgs e)
        {
            if (this.cmbInput.SelectedItem == null)
            {
                Zenranix.Modeler.Utility.Dialogs.Error("Please select a variable first.");
                return;
            }

            // The wizard is given the selected variable's data type; the editor text is replaced
            // only when the wizard returns OK.
            Variable variable = (Variable)this.cmbInput.SelectedItem;

            using (Microflows.Expressions.ExpressionWizardForm wizardForm
                = new Microflows.Expressions.ExpressionWizardForm(this.action.GetMicroflowExpressionContext(), variable.DataType))
            {
                if (wizardForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    this.txtExpression.Text = wizardForm.Expression.ToString();
            }
        }

        private void cmbInput_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A cleared selection leaves the current expression language unchanged.
            if (this.cmbInput.SelectedItem == null)
                return;
            Variable variable = (Variable)this.cmbInput.SelectedItem;

            this.txtExpression.SetLanguage(new MicroflowExpressionLanguage(this.action.GetMicroflowExpressionContext(variable)));
        }

        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            OpenHelpPage();
        }

        protected override string GetHelpPageName()
        {
            return this.action.GetHelpPageName();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; AcceptButton sends Enter to btnOk_Click, and CancelButton with
        /// btnCancel's DialogResult closes the form as Cancel without any handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grpValue = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnGenerate = new System.Windows.Forms.Button();
            this.txtExpression = new Zenranix.Modeler.Utility.TextEditor.TextEditorControl();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmbInput = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnHelp = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.grpValue.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpValue
            // 
            this.grpValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.grpValue.Controls.Add(this.label2);
            this.grpValue.Controls.Add(this.btnGenerate);
            this.grpValue.Controls.Add(this.txtExpression);
            this.grpValue.Location = new System.Drawing.Point(6, 66);
            this.grpValue.Name = "grpValue";
            this.grpValue.Size = new System.Drawing.Size(580, 322);
            this.grpValue.TabIndex = 1;
            this.grpValue.TabStop = false;
            this.grpValue.Text = "Action";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Value";
            // 
            // btnGenerate
            // 
            this.btnGenerate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGenerate.Location = new System.Drawing.Point(511, 16);
            this.btnGenerate.Name = "btnGenerate";
            this.btnGenerate.Size = new System.Drawing.Size(63, 23);
            this.btnGenerate.TabIndex = 0;
            this.btnGenerate.Text = "Generate";
            this.btnGenerate.UseVisualStyleBackColor = true;
            this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
            // 
            // txtExpression
            // 
            this.txtExpression.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtExpression.BackColor = System.Drawing.SystemColors.Control;
            this.txtExpression.Location = new System.Drawing.Point(6, 45);
            this.txtExpression.Name = "txtExpression";
            this.txtExpression.ReadOnly = false;
            this.txtExpression.Size = new System.Drawing.Size(568, 271);
            this.txtExpression.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(430, 394);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(511, 394);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.cmbInput);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new System.Drawing.Point(6, 5);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(580, 55);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Input";
            // 
            // cmbInput
            // 
            this.cmbInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbInput.DisplayMember = "DisplayMember";
            this.cmbInput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInput.FormattingEnabled = true;
            this.cmbInput.Location = new System.Drawing.Point(94, 19);
            this.cmbInput.Name = "cmbInput";
            this.cmbInput.Size = new System.Drawing.Size(480, 21);
            this.cmbInput.TabIndex = 1;
            this.cmbInput.ValueMember = "VariableName";
            this.cmbInput.SelectedIndexChanged += new System.EventHandler(this.cmbInput_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(45, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Variable";
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnHelp.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnHelp.Location = new System.Drawing.Point(6, 394);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(26, 23);
            this.btnHelp.TabIndex = 7;
            this.btnHelp.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolTip1.SetToolTip(this.btnHelp, "Help");
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // ChangeVariableActionForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(592, 423);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.grpValue);
            this.MaximizeBox = true;
            this.MinimumSize = new System.Drawing.Size(407, 296);
            this.Name = "ChangeVariableActionForm";
            this.Text = "Change Variable";
            this.grpValue.ResumeLayout(false);
            this.grpValue.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
