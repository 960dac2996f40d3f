/*
 * Builds a short value expression for a list change. The input combo offers scope variables that
 * are objects, and lists whose entity equals the expected entity. Choosing an object variable
 * fills the association combo with that entity's associations whose other side is the expected
 * entity. Choosing a list disables that combo. OK checks the choices and builds "$name",
 * optionally followed by a path through an association, then closes with OK. The caller reads the
 * result through Expression.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows.Expressions;
using System.Linq;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Microflows.Actions
{
	public class ChangeListExpressionWizardForm : ModelerForm
	{
		private readonly List<Variable> scopeVariables;

		private readonly ChangeListAction action;

		private readonly IEntity expectedMetaObj;

		private MicroflowExpression expression;

		private IContainer components;

		private Button btnCancel;

		private Button btnOk;

		private ComboBox cmbInput;

		private ComboBox cmbAssociation;

		private GroupBox groupBox1;

		private Label lblMember;

		private Label label1;

		/// <summary>
		/// This constructor only builds the controls. The action, the expected entity and the scope
		/// list stay null, and no variables are listed.
		/// </summary>
		public ChangeListExpressionWizardForm()
		{
			InitializeComponent();
		}

		public ChangeListExpressionWizardForm(ChangeListAction action, IEntity expectedMetaObj, List<Variable> scopeVariables)
		{
			InitializeComponent();
			DisallowVerticalResize(200);
			this.action = action;
			this.expectedMetaObj = expectedMetaObj;
			this.scopeVariables = scopeVariables;
			InitForm();
		}

		private void UpdateAssociationComboBox(Variable inputVariable)
		{
			// Clearing first means no stale associations remain, even when the input is null.
			cmbAssociation.Items.Clear();
			if (inputVariable == null)
			{
				return;
			}
			// For a kind other than Object or List, the enabled state stays as it was and nothing
			// is added below.
			if (inputVariable.DataType.Kind == DataTypeKind.Object)
			{
				cmbAssociation.Enabled = true;
			}
			else if (inputVariable.DataType.Kind == DataTypeKind.List)
			{
				cmbAssociation.Enabled = false;
				return;
			}
			DataType dataType = inputVariable.DataType;
			if (dataType.Kind == DataTypeKind.Object)
			{
				IEntity entity = IdentifierUtil.Resolve<IEntity>(dataType.EntityId, action);
				if (entity == null)
				{
                    return;
                }
				else
				{
					// Keeps only associations whose other side, seen from this entity, equals the
					// expected entity. Apply's fallback of false counts a missing other side as no
					// match.
					foreach (IAssociation current in from v in entity.GetAssociations(true, AssociationDirection.Normal, AllowedAssociationType.All, false)
					where v.OtherSide(entity).Apply((IEntity e) => e.Equals(expectedMetaObj), false)
					select v)
					{
						cmbAssociation.Items.Add(current);
					}
				}
			}
		}

		private void InitForm()
		{
			foreach (Variable current in scopeVariables)
			{
				DataType dataType = current.DataType;
				// Object variables of any entity are listed; the association choice then links
				// them to the expected entity.
				if (dataType.IsObject || (dataType.IsList && expectedMetaObj.Equals(IdentifierUtil.Resolve<IEntity>(dataType.EntityId, action))))
				{
					cmbInput.Items.Add(current);
				}
			}
		}

		private void cmbInput_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateAssociationComboBox(cmbInput.SelectedItem as Variable);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			Variable variable = cmbInput.SelectedItem as Variable;
			if (variable == null)
			{
				Dialogs.Error("Please select a variable first.");
				return;
			}
			IEntity entity = IdentifierUtil.Resolve<IEntity>(variable.DataType.EntityId, action);
			if (entity == null)
			{
				Dialogs.Error("Selected variable refers to a deleted entity.");
				return;
			}
			string text = "$" + ((Variable)cmbInput.SelectedItem).Name;
			// The combo is enabled only after an object variable was chosen.
			if (cmbAssociation.Enabled)
			{
				AbstractAssociation abstractAssociation = cmbAssociation.SelectedItem as AbstractAssociation;
				if (abstractAssociation == null)
				{
					// An object of the expected entity itself needs no association and yields just
					// "$name".
					if (!expectedMetaObj.Equals(entity))
					{
						Dialogs.Error("Please select an association first.");
						return;
					}
				}
				else
				{
					// Example: variable Order and association Order_Line, whose container's
					// container is named M, give "$Order/M.Order_Line".
					text = text + "/" + abstractAssociation.Container.Container.Name + "." + abstractAssociation.Name;
				}
			}
			expression = MicroflowExpression.FromString(text);
			base.DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Null until OK succeeds.
		/// </summary>
		public MicroflowExpression Expression
		{
			get
			{
				return expression;
			}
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
			btnCancel = new System.Windows.Forms.Button();
			btnOk = new System.Windows.Forms.Button();
			cmbInput = new System.Windows.Forms.ComboBox();
			cmbAssociation = new System.Windows.Forms.ComboBox();
			groupBox1 = new System.Windows.Forms.GroupBox();
			label1 = new System.Windows.Forms.Label();
			lblMember = new System.Windows.Forms.Label();
			groupBox1.SuspendLayout();
			SuspendLayout();
			btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(293, 95);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(75, 23);
			btnCancel.TabIndex = 2;
			btnCancel.Text = "Cancel";
			btnCancel.UseVisualStyleBackColor = true;
			btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnOk.Location = new System.Drawing.Point(212, 95);
			btnOk.Name = "btnOk";
			btnOk.Size = new System.Drawing.Size(75, 23);
			btnOk.TabIndex = 1;
			btnOk.Text = "OK";
			btnOk.UseVisualStyleBackColor = true;
			btnOk.Click += new System.EventHandler(btnOk_Click);
			cmbInput.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			cmbInput.DisplayMember = "DisplayMember";
			cmbInput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cmbInput.FormattingEnabled = true;
			cmbInput.Location = new System.Drawing.Point(95, 25);
			cmbInput.Name = "cmbInput";
			cmbInput.Size = new System.Drawing.Size(260, 21);
			cmbInput.TabIndex = 1;
			cmbInput.SelectedIndexChanged += new System.EventHandler(cmbInput_SelectedIndexChanged);
			cmbAssociation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			cmbAssociation.DisplayMember = "Name";
			cmbAssociation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cmbAssociation.FormattingEnabled = true;
			cmbAssociation.Location = new System.Drawing.Point(95, 52);
			cmbAssociation.Name = "cmbAssociation";
			cmbAssociation.Size = new System.Drawing.Size(260, 21);
			cmbAssociation.TabIndex = 3;
			groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			groupBox1.Controls.Add(label1);
			groupBox1.Controls.Add(lblMember);
			groupBox1.Controls.Add(cmbAssociation);
			groupBox1.Controls.Add(cmbInput);
			groupBox1.Location = new System.Drawing.Point(5, 5);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(363, 84);
			groupBox1.TabIndex = 0;
			groupBox1.TabStop = false;
			groupBox1.Text = "Value";
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(24, 28);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(45, 13);
			label1.TabIndex = 0;
			label1.Text = "Variable";
			lblMember.AutoSize = true;
			lblMember.Location = new System.Drawing.Point(24, 55);
			lblMember.Name = "lblMember";
			lblMember.Size = new System.Drawing.Size(61, 13);
			lblMember.TabIndex = 2;
			lblMember.Text = "Association";
			base.AcceptButton = btnOk;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.CancelButton = btnCancel;
			base.ClientSize = new System.Drawing.Size(372, 123);
			base.Controls.Add(groupBox1);
			base.Controls.Add(btnCancel);
			base.Controls.Add(btnOk);
			base.Name = "ChangeListExpressionWizardForm";
			Text = "Expression";
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			ResumeLayout(false);
		}
	}
}
