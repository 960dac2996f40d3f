/*
 * A modal dialog for the maximum length code, with one radio button for each kind and a numeric
 * box used only for a custom limit. The constructor sets the buttons from a code, and Value maps
 * them back to the same code once the dialog closes.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextWidgets
{
	public class MaxLengthEditorForm : ModelerForm
	{
		private IContainer components = null;
		private RadioButton rbnUnlimited;
		private RadioButton rbnSame;
		private RadioButton rbnCustom;
		private NumericUpDown numCustom;
		private Button btnOk;
		private Button btnCancel;

		public int Value
		{
			get
			{
				// Uses the same codes as MaxLength.DbCode: -1 for attribute length, 0 for
				// unlimited, and otherwise the custom number.
				if (rbnSame.Checked)
					return -1;
				if (rbnUnlimited.Checked)
					return 0;
				return (int)numCustom.Value;
			}
		}

		public MaxLengthEditorForm(int val)
		{
			InitializeComponent();
			// Set first so that a dialog opened on -1 or 0 offers 20 if the user switches to
			// Custom.
			numCustom.Value = 20;
			if (val == -1)
			{
				rbnSame.Checked = true;
			}
			else if (val == 0)
			{
				rbnUnlimited.Checked = true;
			}
			else
			{
				rbnCustom.Checked = true;
				numCustom.Value = val;
			}
			numCustom.Enabled = rbnCustom.Checked;
		}

		private void rbnCustom_CheckedChanged(object sender, System.EventArgs e)
		{
			numCustom.Enabled = rbnCustom.Checked;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// A custom value below 1 shows an error and skips the Close call.
			if (numCustom.Enabled && numCustom.Value < 1)
			{
				Dialogs.Error("Value should be greater than zero (0).");
				return;
			}
			Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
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
