/*
 * Edits a ChangeListAction in a dialog. The constructor fills the input combo with the list-typed
 * scope variables and preselects the one named by the action, then copies the action's operation
 * and value into the radio buttons and the expression editor. Choosing a list rebuilds the
 * editor's expression language for that list's entity. Generate opens
 * ChangeListExpressionWizardForm and pastes the expression it returns. Only OK writes operation,
 * value and list name back to the action, all inside one undo step; Cancel leaves the action as it
 * was.
 */
using System;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.Microflows.Actions
{
	public class ChangeListActionForm : ModelerForm
	{
		private readonly ChangeListAction action;

		private IContainer components;

		private GroupBox grpType;

		private RadioButton rbnRemove;

		private RadioButton rbnAdd;

		private RadioButton rbnSet;

		private GroupBox grpValue;

		private Button btnOK;

		private Button btnCancel;

		private TextEditorControl txtExpression;

		private Button btnGenerate;

		private GroupBox groupBox1;

		private ComboBox cmbInput;

		private Label label1;

		private RadioButton rbnClear;

        private Button btnHelp;

        private ToolTip toolTip1;

        public ChangeListActionForm(ChangeListAction listAction)
		{
			InitializeComponent();
            btnHelp.Image = Icons.Help;
            action = listAction;
			// Starts from a context built with no data types. If a variable is preselected below,
			// the SelectedIndexChanged handler replaces this language with one built for that
			// variable's entity.
			IMicroflowExpressionContext microflowExpressionContext = listAction.CreateExpressionContext(new DataType[] { });
			txtExpression.SetLanguage(new MicroflowExpressionLanguage(microflowExpressionContext));
			foreach (Variable scopeVariable in listAction.Container.ScopeVariables)
			{
				// Only list variables are offered, since the action changes a list.
				if (scopeVariable.DataType.Kind == DataTypeKind.List)
				{
					cmbInput.Items.Add(scopeVariable);
					// If no name matches, nothing is selected and the saved name is empty until
					// the user picks a list.
					if (scopeVariable.Name == listAction.ChangeVariableName)
					{
						cmbInput.SelectedItem = scopeVariable;
					}
				}
			}
			// Runs after the combo and the language are set up, so the loaded value is shown in
			// the final language.
			FillForm();
		}

		private void FillForm()
		{
			// A Type outside these four cases keeps the designer default, which is Add.
			switch (action.Type)
			{
			case ChangeListActionOperation.Set:
				rbnSet.Checked = true;
				break;
			case ChangeListActionOperation.Add:
				rbnAdd.Checked = true;
				break;
			case ChangeListActionOperation.Remove:
				rbnRemove.Checked = true;
				break;
			case ChangeListActionOperation.Clear:
				rbnClear.Checked = true;
				break;
			}
			// A null value is shown as empty text.
			txtExpression.Text = ((action.Value == null) ? "" : action.Value.ToString());
			txtExpression.Focus();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// The type, value and list name change together, so one undo reverts all three.
			UndoManager.Do(action.GetDocument(), "set change list action", delegate
			{
				if (rbnSet.Checked)
				{
					action.Type = ChangeListActionOperation.Set;
				}
				else if (rbnAdd.Checked)
				{
					action.Type = ChangeListActionOperation.Add;
				}
				else if (rbnRemove.Checked)
				{
					action.Type = ChangeListActionOperation.Remove;
				}
				else
				{
					// Clear is the fallback when none of the other three buttons is checked.
					action.Type = ChangeListActionOperation.Clear;
				}
				// Clear stores an empty expression and drops any text left in the editor.
				if (rbnClear.Checked)
				{
					action.Value = MicroflowExpression.FromString("");
				}
				else
				{
					action.Value = MicroflowExpression.FromString(txtExpression.Text);
				}
				// With no list selected, an empty name is stored.
				string changeVariableName = ((cmbInput.SelectedItem == null) ? "" : ((Variable)cmbInput.SelectedItem).Name);
				action.ChangeVariableName = changeVariableName;
			});
			base.DialogResult = DialogResult.OK;
			Close();
        }

		private void btnGenerate_Click(object sender, EventArgs e)
		{
			// With nothing selected, DataType.Unknown is used, and the entity lookup below decides
			// whether the wizard can open.
			DataType dataType = (cmbInput.SelectedItem as Variable)?.DataType ?? DataType.Unknown;
			List<Variable> readOnlyList = action.Container.ScopeVariables;

            //When the action has errors, the parameter might not be resolved
            var entity = IdentifierUtil.Resolve<Zenranix.Modeler.DomainModels.IEntity>(dataType.EntityId, action);
            // An unresolved entity stops here with an error, so the wizard never gets a null
            // entity.
            if (entity == null)
            {
                Dialogs.Error("Selected variable refers to a deleted entity. Cannot generate expression.");
                return;
            }
            using (ChangeListExpressionWizardForm changeListExpressionWizardForm = new ChangeListExpressionWizardForm(action, entity, readOnlyList))
			{
				if (changeListExpressionWizardForm.ShowDialog() == DialogResult.OK)
				{
					// The editor text is replaced only when the wizard is confirmed.
					txtExpression.Text = changeListExpressionWizardForm.Expression.ToString();
				}
			}
		}

		private void cmbInput_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cmbInput.SelectedItem == null)
			{
				return;
			}
			Variable variable = (Variable)cmbInput.SelectedItem;
			// The language is rebuilt around the selected list's entity, so the expression is read
			// against that entity.
			IMicroflowExpressionContext context = action.CreateExpressionContextForEntity(IdentifierUtil.Resolve<Zenranix.Modeler.DomainModels.IEntity>(variable.DataType.EntityId, action));
			txtExpression.SetLanguage(new MicroflowExpressionLanguage(context));
		}

		private void rbnClear_CheckedChanged(object sender, EventArgs e)
		{
			// Clear uses no value, so both the editor and Generate are disabled while it is
			// checked.
			txtExpression.Enabled = !rbnClear.Checked;
			btnGenerate.Enabled = !rbnClear.Checked;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            OpenHelpPage();
        }

        protected override string GetHelpPageName()
        {
            return action.GetHelpPageName();
        }

        protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new global::System.ComponentModel.Container();
			this.grpType = new global::System.Windows.Forms.GroupBox();
			this.rbnClear = new global::System.Windows.Forms.RadioButton();
			this.rbnRemove = new global::System.Windows.Forms.RadioButton();
			this.rbnAdd = new global::System.Windows.Forms.RadioButton();
			this.rbnSet = new global::System.Windows.Forms.RadioButton();
			this.grpValue = new global::System.Windows.Forms.GroupBox();
			this.btnGenerate = new global::System.Windows.Forms.Button();
			this.txtExpression = new global::Zenranix.Modeler.Utility.TextEditor.TextEditorControl();
			this.btnOK = new global::System.Windows.Forms.Button();
			this.btnCancel = new global::System.Windows.Forms.Button();
			this.groupBox1 = new global::System.Windows.Forms.GroupBox();
			this.cmbInput = new global::System.Windows.Forms.ComboBox();
			this.label1 = new global::System.Windows.Forms.Label();
			this.btnHelp = new global::System.Windows.Forms.Button();
			this.toolTip1 = new global::System.Windows.Forms.ToolTip(this.components);
			this.grpType.SuspendLayout();
			this.grpValue.SuspendLayout();
			this.groupBox1.SuspendLayout();
			base.SuspendLayout();
			this.grpType.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right;
			this.grpType.Controls.Add(this.rbnClear);
			this.grpType.Controls.Add(this.rbnRemove);
			this.grpType.Controls.Add(this.rbnAdd);
			this.grpType.Controls.Add(this.rbnSet);
			this.grpType.Location = new global::System.Drawing.Point(372, 7);
			this.grpType.Name = "grpType";
			this.grpType.Size = new global::System.Drawing.Size(261, 42);
			this.grpType.TabIndex = 1;
			this.grpType.TabStop = false;
			this.grpType.Text = "Type";
			this.rbnClear.AutoSize = true;
			this.rbnClear.Location = new global::System.Drawing.Point(136, 19);
			this.rbnClear.Name = "rbnClear";
			this.rbnClear.Size = new global::System.Drawing.Size(49, 17);
			this.rbnClear.TabIndex = 2;
			this.rbnClear.Text = "Clear";
			this.rbnClear.UseVisualStyleBackColor = true;
			this.rbnClear.CheckedChanged += new global::System.EventHandler(this.rbnClear_CheckedChanged);
			this.rbnRemove.AutoSize = true;
			this.rbnRemove.Location = new global::System.Drawing.Point(65, 19);
			this.rbnRemove.Name = "rbnRemove";
			this.rbnRemove.Size = new global::System.Drawing.Size(65, 17);
			this.rbnRemove.TabIndex = 1;
			this.rbnRemove.Text = "Remove";
			this.rbnRemove.UseVisualStyleBackColor = true;
			this.rbnAdd.AutoSize = true;
			this.rbnAdd.Checked = true;
			this.rbnAdd.Location = new global::System.Drawing.Point(15, 19);
			this.rbnAdd.Name = "rbnAdd";
			this.rbnAdd.Size = new global::System.Drawing.Size(44, 17);
			this.rbnAdd.TabIndex = 0;
			this.rbnAdd.TabStop = true;
			this.rbnAdd.Text = "Add";
			this.rbnAdd.UseVisualStyleBackColor = true;
			this.rbnSet.AutoSize = true;
			this.rbnSet.Location = new global::System.Drawing.Point(191, 19);
			this.rbnSet.Name = "rbnSet";
			this.rbnSet.Size = new global::System.Drawing.Size(65, 17);
			this.rbnSet.TabIndex = 3;
			this.rbnSet.Text = "Replace";
			this.rbnSet.UseVisualStyleBackColor = true;
			this.grpValue.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
			this.grpValue.Controls.Add(this.btnGenerate);
			this.grpValue.Controls.Add(this.txtExpression);
			this.grpValue.Location = new global::System.Drawing.Point(6, 55);
			this.grpValue.Name = "grpValue";
			this.grpValue.Size = new global::System.Drawing.Size(627, 272);
			this.grpValue.TabIndex = 2;
			this.grpValue.TabStop = false;
			this.grpValue.Text = "Value";
			this.btnGenerate.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right;
			this.btnGenerate.Location = new global::System.Drawing.Point(558, 11);
			this.btnGenerate.Name = "btnGenerate";
			this.btnGenerate.Size = new global::System.Drawing.Size(63, 23);
			this.btnGenerate.TabIndex = 0;
			this.btnGenerate.Text = "Generate";
			this.btnGenerate.UseVisualStyleBackColor = true;
			this.btnGenerate.Click += new global::System.EventHandler(this.btnGenerate_Click);
			this.txtExpression.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
			this.txtExpression.BackColor = global::System.Drawing.SystemColors.Control;
			this.txtExpression.Location = new global::System.Drawing.Point(6, 36);
			this.txtExpression.Name = "txtExpression";
			this.txtExpression.Size = new global::System.Drawing.Size(615, 230);
			this.txtExpression.TabIndex = 1;
			this.btnOK.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right;
			this.btnOK.Location = new global::System.Drawing.Point(477, 333);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new global::System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new global::System.EventHandler(this.btnOK_Click);
			this.btnCancel.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new global::System.Drawing.Point(558, 333);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new global::System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.groupBox1.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
			this.groupBox1.Controls.Add(this.cmbInput);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new global::System.Drawing.Point(6, 7);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new global::System.Drawing.Size(360, 42);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Input";
			this.cmbInput.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
			this.cmbInput.DisplayMember = "Name";
			this.cmbInput.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbInput.FormattingEnabled = true;
			this.cmbInput.Location = new global::System.Drawing.Point(106, 15);
			this.cmbInput.Name = "cmbInput";
			this.cmbInput.Size = new global::System.Drawing.Size(248, 21);
			this.cmbInput.TabIndex = 1;
			this.cmbInput.SelectedIndexChanged += new global::System.EventHandler(this.cmbInput_SelectedIndexChanged);
			this.label1.AutoSize = true;
			this.label1.Location = new global::System.Drawing.Point(24, 19);
			this.label1.Name = "label1";
			this.label1.Size = new global::System.Drawing.Size(23, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "List";
			this.btnHelp.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left;
			this.btnHelp.ImageAlign = global::System.Drawing.ContentAlignment.BottomCenter;
			this.btnHelp.Location = new global::System.Drawing.Point(6, 333);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new global::System.Drawing.Size(26, 23);
			this.btnHelp.TabIndex = 6;
			this.btnHelp.TextAlign = global::System.Drawing.ContentAlignment.TopCenter;
			this.toolTip1.SetToolTip(this.btnHelp, "Help");
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new global::System.EventHandler(this.btnHelp_Click);
			base.AcceptButton = this.btnOK;
			base.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			base.CancelButton = this.btnCancel;
			base.ClientSize = new global::System.Drawing.Size(639, 362);
			base.Controls.Add(this.btnHelp);
			base.Controls.Add(this.groupBox1);
			base.Controls.Add(this.btnCancel);
			base.Controls.Add(this.btnOK);
			base.Controls.Add(this.grpValue);
			base.Controls.Add(this.grpType);
			this.MinimumSize = new global::System.Drawing.Size(396, 309);
			base.Name = "ChangeListActionForm";
			this.Text = "Change List";
			this.grpType.ResumeLayout(false);
			this.grpType.PerformLayout();
			this.grpValue.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
