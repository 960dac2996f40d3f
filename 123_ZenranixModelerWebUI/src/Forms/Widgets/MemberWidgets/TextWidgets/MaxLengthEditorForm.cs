/*
 * Modal dialog that packs a text widget's maximum length into one integer. -1 follows the
 * attribute length, 0 means unlimited, and a positive number is a custom length. The constructor
 * turns a code into the checked radio button, and Value turns the buttons back into a code.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.TextWidgets
{
	public class MaxLengthEditorForm : ModelerForm
	{
		#region Components

		private IContainer components;
		private RadioButton rbnUnlimited;
		private RadioButton rbnSame;
		private RadioButton rbnCustom;
		private NumericUpDown numCustom;
		private Button btnOk;
		private Button btnCancel;

		#endregion

		#region Designable properties

		/// <summary>
		/// Read after the dialog closes with OK. Custom with 50 entered gives 50, and "Attribute
		/// length" gives -1.
		/// </summary>
		public int Value
		{
			get
			{
				if (rbnSame.Checked)
				{
					return -1;
				}
				else if (rbnUnlimited.Checked)
				{
					return 0;
				}
				return (int)numCustom.Value;
			}
		}

		#endregion

		#region Constructor

		public MaxLengthEditorForm(int val)
		{
			InitializeComponent();

			// Gives the spinner a usable number when the code is not custom, in case the user
			// switches to Custom.
			this.numCustom.Value = 20;
			if (val == -1)
			{
				this.rbnSame.Checked = true;
			}
			else if (val == 0)
			{
				this.rbnUnlimited.Checked = true;
			}
			else
			{
				this.rbnCustom.Checked = true;
				this.numCustom.Value = val;
			}
			// Keeps the spinner's enabled state matched to Custom; rbnCustom_CheckedChanged
			// maintains it afterwards.
			this.numCustom.Enabled = this.rbnCustom.Checked;
		}

		#endregion

		#region Eventhandling

		private void rbnCustom_CheckedChanged(object sender, EventArgs e)
		{
			numCustom.Enabled = rbnCustom.Checked;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			if (numCustom.Enabled && numCustom.Value < 1)
			{
				Dialogs.Error("Value should be greater than zero (0).");
			}
			else
			{
				Close();
			}
		}

		#endregion

		#region Infrastructure

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.rbnUnlimited = new System.Windows.Forms.RadioButton();
			this.rbnSame = new System.Windows.Forms.RadioButton();
			this.rbnCustom = new System.Windows.Forms.RadioButton();
			this.numCustom = new System.Windows.Forms.NumericUpDown();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numCustom)).BeginInit();
			this.SuspendLayout();
			// 
			// rbnUnlimited
			// 
			this.rbnUnlimited.AutoSize = true;
			this.rbnUnlimited.Location = new System.Drawing.Point(9, 34);
			this.rbnUnlimited.Name = "rbnUnlimited";
			this.rbnUnlimited.Size = new System.Drawing.Size(68, 17);
			this.rbnUnlimited.TabIndex = 1;
			this.rbnUnlimited.TabStop = true;
			this.rbnUnlimited.Text = "Unlimited";
			this.rbnUnlimited.UseVisualStyleBackColor = true;
			// 
			// rbnSame
			// 
			this.rbnSame.AutoSize = true;
			this.rbnSame.Location = new System.Drawing.Point(9, 11);
			this.rbnSame.Name = "rbnSame";
			this.rbnSame.Size = new System.Drawing.Size(96, 17);
			this.rbnSame.TabIndex = 0;
			this.rbnSame.TabStop = true;
			this.rbnSame.Text = "Attribute length";
			this.rbnSame.UseVisualStyleBackColor = true;
			// 
			// rbnCustom
			// 
			this.rbnCustom.AutoSize = true;
			this.rbnCustom.Location = new System.Drawing.Point(9, 57);
			this.rbnCustom.Name = "rbnCustom";
			this.rbnCustom.Size = new System.Drawing.Size(60, 17);
			this.rbnCustom.TabIndex = 2;
			this.rbnCustom.TabStop = true;
			this.rbnCustom.Text = "Custom";
			this.rbnCustom.UseVisualStyleBackColor = true;
			this.rbnCustom.CheckedChanged += new System.EventHandler(this.rbnCustom_CheckedChanged);
			// 
			// numCustom
			// 
			this.numCustom.Location = new System.Drawing.Point(75, 57);
			this.numCustom.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
			this.numCustom.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numCustom.Name = "numCustom";
			this.numCustom.Size = new System.Drawing.Size(107, 20);
			this.numCustom.TabIndex = 3;
			this.numCustom.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(26, 83);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(107, 83);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// MaxLengthEditorForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(188, 112);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.numCustom);
			this.Controls.Add(this.rbnCustom);
			this.Controls.Add(this.rbnSame);
			this.Controls.Add(this.rbnUnlimited);
			this.Name = "MaxLengthEditorForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Maximum length";
			((System.ComponentModel.ISupportInitialize)(this.numCustom)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
