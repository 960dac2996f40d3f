/*
 * Modal dialog that edits one MxStyle. The constructor fills the combo boxes from the
 * MxFontFamily, MxBorderStyle and MxTextAlign enums and loads the style's values into the
 * controls. It hides the font or border tab when the style's container lacks that kind of styling.
 * Each font and background property has an override checkbox: unchecking it puts the inherited
 * cascaded value back in the control. Colour panels act as buttons that open one shared
 * ColorDialog. Nothing reaches the style until OK, which checks the custom CSS and then copies
 * every control back in one UndoManager.Do call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.DocumentTemplates.Documents;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Styling
{
	public class MxStyleForm : ModelerForm
	{
		/// <summary>
		/// Font families left out of the family combo; the constructor skips them while filling
		/// cmbFontFamily, so the user can never pick them.
		/// </summary>
		private static readonly List<MxFontFamily> UnsupportedFonts = new List<MxFontFamily>
		{
			MxFontFamily.Arial,
			MxFontFamily.Tahoma
		};

		/// <summary>
		/// The style being edited. The constructor and the checkbox handlers read its cascaded
		/// values from here; it is written only inside btnOk_Click.
		/// </summary>
		private readonly MxStyle mxStyle;
		/// <summary>
		/// One ColorDialog shared by all instances, created by the first constructor that finds it
		/// null. Each panel handler sets its Color from the panel before showing it, so a colour
		/// picked for another panel does not carry over.
		/// </summary>
		private static ColorDialog colorDialog;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox grpTop;
		private System.Windows.Forms.ComboBox cmbTopStyle;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown nudTopWidth;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox grpBottom;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cmbBottomStyle;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.NumericUpDown nudBottomWidth;
		private System.Windows.Forms.GroupBox grpLeft;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox cmbLeftStyle;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.NumericUpDown nudLeftWidth;
		private System.Windows.Forms.GroupBox grpRight;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ComboBox cmbRightStyle;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.NumericUpDown nudRightWidth;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Panel pnlTopColor;
		private System.Windows.Forms.Panel pnlBottomColor;
		private System.Windows.Forms.Panel pnlLeftColor;
		private System.Windows.Forms.Panel pnlRightColor;
		private System.Windows.Forms.NumericUpDown nudFontSize;
		private System.Windows.Forms.CheckBox chkFontSize;
		private System.Windows.Forms.ComboBox cmbFontFamily;
		private System.Windows.Forms.CheckBox chkFontFamily;
		private System.Windows.Forms.CheckBox chkFontStyle;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.RadioButton rbnStyleItalic;
		private System.Windows.Forms.RadioButton rbnStyleNormal;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.RadioButton rbnWeightBold;
		private System.Windows.Forms.RadioButton rbnWeightNormal;
		private System.Windows.Forms.CheckBox chkFontWeight;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabFont;
		private System.Windows.Forms.TabPage tabBorder;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox chkFontColor;
		private System.Windows.Forms.Panel pnlFontColor;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox chkBackgroundColor;
		private System.Windows.Forms.Panel pnlBackgroundColor;
		private System.Windows.Forms.TabPage tabCustomCss;
		private BetterTextBox txtCustomCss;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.ComboBox cmbTextAlign;

		public MxStyleForm(MxStyle mxStyle)
		{
			// Must run first: every control field is null until InitializeComponent creates it.
			InitializeComponent();

			txtCustomCss.Font = StyleSheet.CustomCssFont;

			if (colorDialog == null)
			{
				colorDialog = new ColorDialog();
			}

			this.mxStyle = mxStyle;

			foreach (MxFontFamily fontFamily in Enum.GetValues(typeof(MxFontFamily)))
			{
				if (!UnsupportedFonts.Contains(fontFamily))
				{
					cmbFontFamily.Items.Add(fontFamily);
				}
			}

			foreach (MxBorderStyle borderStyle in Enum.GetValues(typeof(MxBorderStyle)))
			{
				cmbTopStyle.Items.Add(borderStyle);
				cmbBottomStyle.Items.Add(borderStyle);
				cmbLeftStyle.Items.Add(borderStyle);
				cmbRightStyle.Items.Add(borderStyle);
			}

			foreach (MxTextAlign textAlign in Enum.GetValues(typeof(MxTextAlign)))
			{
				cmbTextAlign.Items.Add(textAlign);
			}

			// Font controls show the Cascaded values, so a property that is not overridden
			// displays the value it inherits rather than an unset one.
			cmbFontFamily.SelectedItem = mxStyle.CascadedFontFamily;
			nudFontSize.Value = mxStyle.CascadedFontSize;
			rbnWeightBold.Checked = mxStyle.CascadedBold;
			// Both radio buttons are set explicitly. Setting only the bold button to false would
			// leave neither button checked; setting its partner to the inverse keeps exactly one
			// checked.
			rbnWeightNormal.Checked = !rbnWeightBold.Checked;
			rbnStyleItalic.Checked = mxStyle.CascadedItalic;
			rbnStyleNormal.Checked = !rbnStyleItalic.Checked;
			
			pnlFontColor.BackColor = mxStyle.CascadedFontColor;

			// Border and alignment values are read directly, not cascaded, and have no override
			// checkbox.
			cmbTopStyle.SelectedItem = mxStyle.BorderStyleTop;
			cmbBottomStyle.SelectedItem = mxStyle.BorderStyleBottom;
			cmbLeftStyle.SelectedItem = mxStyle.BorderStyleLeft;
			cmbRightStyle.SelectedItem = mxStyle.BorderStyleRight;

			nudTopWidth.Value = mxStyle.BorderWidthTop;
			nudBottomWidth.Value = mxStyle.BorderWidthBottom;
			nudLeftWidth.Value = mxStyle.BorderWidthLeft;
			nudRightWidth.Value = mxStyle.BorderWidthRight;

			pnlTopColor.BackColor = mxStyle.BorderColorTop;
			pnlBottomColor.BackColor = mxStyle.BorderColorBottom;
			pnlLeftColor.BackColor = mxStyle.BorderColorLeft;
			pnlRightColor.BackColor = mxStyle.BorderColorRight;

			pnlBackgroundColor.BackColor = mxStyle.CascadedBackgroundColor;
			
			// A root container has nothing to inherit from, so every override box is forced on and
			// then disabled. Setting Checked from false to true raises CheckedChanged, which
			// enables the matching control that the designer created disabled. If an override
			// stays false, no event fires and the control stays disabled.
			var isRoot = mxStyle.Container.IsRoot;
			chkFontFamily.Checked = isRoot || mxStyle.OverrideFontFamily;
			chkFontSize.Checked = isRoot || mxStyle.OverrideFontSize;
			chkFontWeight.Checked = isRoot || mxStyle.OverrideBold;
			chkFontStyle.Checked = isRoot || mxStyle.OverrideItalic;
			chkFontColor.Checked = isRoot || mxStyle.OverrideFontColor;
			chkBackgroundColor.Checked = isRoot || mxStyle.OverrideBackgroundColor;

			if (isRoot)
			{
				chkFontFamily.Enabled = false;
				chkFontSize.Enabled = false;
				chkFontWeight.Enabled = false;
				chkFontStyle.Enabled = false;
				chkFontColor.Enabled = false;
				chkBackgroundColor.Enabled = false;
			}

			txtCustomCss.Font = StyleSheet.CustomCssFont;
			txtCustomCss.Text = mxStyle.CustomStyles;

			// Removing a tab only hides it. Its controls still hold the loaded values, and
			// btnOk_Click still writes them back, so hidden properties are saved as they were
			// loaded.
			if (!mxStyle.Container.HasFontStyling)
			{
				tabControl.TabPages.Remove(tabFont);
			}

			if (mxStyle.Container.HasBorderAndBackgroundStyling == false)
			{
				tabControl.TabPages.Remove(tabBorder);
			}

			cmbTextAlign.SelectedItem = mxStyle.TextAlign;
		}

		private void btnTopColor_Click(object sender, EventArgs e)
		{
			colorDialog.ShowDialog();
		}

		/// <summary>
		/// The panel's BackColor is the working value that OK saves, and it changes only when the
		/// dialog returns OK. The border colour panels have no override guard, unlike the font and
		/// background panels. The same pattern repeats for bottom, left and right.
		/// </summary>
		private void pnlTopColor_MouseClick(object sender, MouseEventArgs e)
		{
			colorDialog.Color = pnlTopColor.BackColor;
			if (colorDialog.ShowDialog() == DialogResult.OK)
			{
				pnlTopColor.BackColor = colorDialog.Color;
			}
		}

		private void pnlBottomColor_MouseClick(object sender, MouseEventArgs e)
		{
			colorDialog.Color = pnlBottomColor.BackColor;
			if (colorDialog.ShowDialog() == DialogResult.OK)
			{
				pnlBottomColor.BackColor = colorDialog.Color;
			}
		}

		private void pnlLeftColor_MouseClick(object sender, MouseEventArgs e)
		{
			colorDialog.Color = pnlLeftColor.BackColor;
			if (colorDialog.ShowDialog() == DialogResult.OK)
			{
				pnlLeftColor.BackColor = colorDialog.Color;
			}
		}

		private void pnlRightColor_MouseClick(object sender, MouseEventArgs e)
		{
			colorDialog.Color = pnlRightColor.BackColor;
			if (colorDialog.ShowDialog() == DialogResult.OK)
			{
				pnlRightColor.BackColor = colorDialog.Color;
			}
		}

		/// <summary>
		/// Unchecking resets the combo to the cascaded family before disabling it, so OK then
		/// stores the inherited value with the override off. Checking only enables the combo, so
		/// editing starts from the value currently shown.
		/// </summary>
		private void chkFontFamily_CheckedChanged(object sender, EventArgs e)
		{
			if (!chkFontFamily.Checked)
			{
				cmbFontFamily.SelectedItem = mxStyle.CascadedFontFamily;
			}
			cmbFontFamily.Enabled = chkFontFamily.Checked;
		}

		/// <summary>
		/// Same pattern as the font family handler, applied to the size control.
		/// </summary>
		private void chkFontSize_CheckedChanged(object sender, EventArgs e)
		{
			if (!chkFontSize.Checked)
			{
				nudFontSize.Value = mxStyle.CascadedFontSize;
			}
			nudFontSize.Enabled = chkFontSize.Checked;
		}

		/// <summary>
		/// When the override is turned off, both buttons are reset to the cascaded weight. The
		/// chained assignment then enables or disables both buttons from the one checkbox.
		/// </summary>
		private void chkFontWeight_CheckedChanged(object sender, EventArgs e)
		{
			if (!chkFontWeight.Checked)
			{
				rbnWeightBold.Checked = mxStyle.CascadedBold;
				rbnWeightNormal.Checked = !rbnWeightBold.Checked;
			}
			rbnWeightNormal.Enabled = rbnWeightBold.Enabled = chkFontWeight.Checked;
		}

		/// <summary>
		/// Same reset-and-disable pattern as weight, for the italic/normal pair.
		/// </summary>
		private void chkFontStyle_CheckedChanged(object sender, EventArgs e)
		{
			if (!chkFontStyle.Checked)
			{
				rbnStyleItalic.Checked = mxStyle.CascadedItalic;
				rbnStyleNormal.Checked = !rbnStyleItalic.Checked;
			}
			rbnStyleNormal.Enabled = rbnStyleItalic.Enabled = chkFontStyle.Checked;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// Rejecting the text returns before any change is made, so the style stays untouched
			// and the dialog stays open for correction.
			if (txtCustomCss.Text != "" && (txtCustomCss.Text.Contains("{") || txtCustomCss.Text.Contains("}")))
			{
				Dialogs.Error("The characters '{' and '}' are not allowed in the custom styles property.");
				return;
			}
			
			// Every property is assigned inside one action passed to UndoManager.Do under the
			// label "edit style". Values are written even when their override box is unchecked; in
			// that case the value is the cascaded one the handlers put in the control.
			UndoManager.Do(mxStyle, "edit style", () =>
			{
				// The casts unbox the selected enum items. The combos are DropDownList and filled
				// only from their enums.
				mxStyle.FontFamily = (MxFontFamily)cmbFontFamily.SelectedItem;
				// The decimal from the control is truncated to an int here.
				mxStyle.FontSize = (int)nudFontSize.Value;
				mxStyle.Bold = rbnWeightBold.Checked;
				mxStyle.Italic = rbnStyleItalic.Checked;
				mxStyle.FontColor = pnlFontColor.BackColor;

				mxStyle.BorderStyleTop = (MxBorderStyle)cmbTopStyle.SelectedItem;
				mxStyle.BorderStyleBottom = (MxBorderStyle)cmbBottomStyle.SelectedItem;
				mxStyle.BorderStyleLeft = (MxBorderStyle)cmbLeftStyle.SelectedItem;
				mxStyle.BorderStyleRight = (MxBorderStyle)cmbRightStyle.SelectedItem;

				mxStyle.BorderWidthTop = (int)nudTopWidth.Value;
				mxStyle.BorderWidthBottom = (int)nudBottomWidth.Value;
				mxStyle.BorderWidthLeft = (int)nudLeftWidth.Value;
				mxStyle.BorderWidthRight = (int)nudRightWidth.Value;

				mxStyle.BorderColorTop = pnlTopColor.BackColor;
				mxStyle.BorderColorBottom = pnlBottomColor.BackColor;
				mxStyle.BorderColorLeft = pnlLeftColor.BackColor;
				mxStyle.BorderColorRight = pnlRightColor.BackColor;

				mxStyle.BackgroundColor = pnlBackgroundColor.BackColor;

				// The override flags are written after the values, inside the same action.
				mxStyle.OverrideBackgroundColor = chkBackgroundColor.Checked;
				mxStyle.OverrideFontFamily = chkFontFamily.Checked;
				mxStyle.OverrideFontSize = chkFontSize.Checked;
				mxStyle.OverrideBold = chkFontWeight.Checked;
				mxStyle.OverrideItalic = chkFontStyle.Checked;
				mxStyle.OverrideFontColor = chkFontColor.Checked;

				mxStyle.TextAlign = (MxTextAlign)cmbTextAlign.SelectedItem;

				mxStyle.CustomStyles = txtCustomCss.Text;
			});

			// Set only after the undo action has run, so a caller of ShowDialog sees OK only when
			// the changes were applied.
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// The font colour panel is never disabled. This guard is what makes it read-only while the
		/// override box is unchecked.
		/// </summary>
		private void pnlFontColor_MouseClick(object sender, MouseEventArgs e)
		{
			if (!chkFontColor.Checked)
			{
				return;
			}
			
			colorDialog.Color = pnlFontColor.BackColor;
			if (colorDialog.ShowDialog() == DialogResult.OK)
			{
				pnlFontColor.BackColor = colorDialog.Color;
			}
		}

		/// <summary>
		/// Same guard as the font colour panel, tied to the background override box.
		/// </summary>
		private void pnlBackgroundColor_MouseClick(object sender, MouseEventArgs e)
		{
			if (!chkBackgroundColor.Checked)
			{
				return;
			}
			
			colorDialog.Color = pnlBackgroundColor.BackColor;
			if (colorDialog.ShowDialog() == DialogResult.OK)
			{
				pnlBackgroundColor.BackColor = colorDialog.Color;
			}
		}

		/// <summary>
		/// Unchecking restores the cascaded font colour. Checking keeps the colour currently shown
		/// as the starting point.
		/// </summary>
		private void chkFontColor_CheckedChanged(object sender, EventArgs e)
		{
			if (!chkFontColor.Checked)
			{
				pnlFontColor.BackColor = mxStyle.CascadedFontColor;
			}
		}

		/// <summary>
		/// Same as the font colour handler, for the background panel.
		/// </summary>
		private void chkBackgroundColor_CheckedChanged(object sender, EventArgs e)
		{
			if (!chkBackgroundColor.Checked)
			{
				pnlBackgroundColor.BackColor = mxStyle.CascadedBackgroundColor;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The container is disposed only on an explicit Dispose (disposing true), not from a
			// finalizer. The base call then releases the form and its child controls.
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
			this.grpTop = new System.Windows.Forms.GroupBox();
			this.pnlTopColor = new System.Windows.Forms.Panel();
			this.label3 = new System.Windows.Forms.Label();
			this.cmbTopStyle = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.nudTopWidth = new System.Windows.Forms.NumericUpDown();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grpBottom = new System.Windows.Forms.GroupBox();
			this.pnlBottomColor = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.cmbBottomStyle = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.nudBottomWidth = new System.Windows.Forms.NumericUpDown();
			this.grpLeft = new System.Windows.Forms.GroupBox();
			this.pnlLeftColor = new System.Windows.Forms.Panel();
			this.label7 = new System.Windows.Forms.Label();
			this.cmbLeftStyle = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.nudLeftWidth = new System.Windows.Forms.NumericUpDown();
			this.grpRight = new System.Windows.Forms.GroupBox();
			this.pnlRightColor = new System.Windows.Forms.Panel();
			this.label10 = new System.Windows.Forms.Label();
			this.cmbRightStyle = new System.Windows.Forms.ComboBox();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.nudRightWidth = new System.Windows.Forms.NumericUpDown();
			this.btnOk = new System.Windows.Forms.Button();
			this.label13 = new System.Windows.Forms.Label();
			this.chkFontStyle = new System.Windows.Forms.CheckBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.rbnStyleItalic = new System.Windows.Forms.RadioButton();
			this.rbnStyleNormal = new System.Windows.Forms.RadioButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.rbnWeightBold = new System.Windows.Forms.RadioButton();
			this.rbnWeightNormal = new System.Windows.Forms.RadioButton();
			this.chkFontWeight = new System.Windows.Forms.CheckBox();
			this.nudFontSize = new System.Windows.Forms.NumericUpDown();
			this.chkFontSize = new System.Windows.Forms.CheckBox();
			this.cmbFontFamily = new System.Windows.Forms.ComboBox();
			this.chkFontFamily = new System.Windows.Forms.CheckBox();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabFont = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chkFontColor = new System.Windows.Forms.CheckBox();
			this.pnlFontColor = new System.Windows.Forms.Panel();
			this.tabBorder = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.chkBackgroundColor = new System.Windows.Forms.CheckBox();
			this.pnlBackgroundColor = new System.Windows.Forms.Panel();
			this.tabCustomCss = new System.Windows.Forms.TabPage();
			this.txtCustomCss = new Zenranix.Modeler.Utility.BetterTextBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label14 = new System.Windows.Forms.Label();
			this.cmbTextAlign = new System.Windows.Forms.ComboBox();
			this.grpTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudTopWidth)).BeginInit();
			this.grpBottom.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudBottomWidth)).BeginInit();
			this.grpLeft.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudLeftWidth)).BeginInit();
			this.grpRight.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudRightWidth)).BeginInit();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudFontSize)).BeginInit();
			this.tabControl.SuspendLayout();
			this.tabFont.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabBorder.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tabCustomCss.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpTop
			// 
			this.grpTop.Controls.Add(this.pnlTopColor);
			this.grpTop.Controls.Add(this.label3);
			this.grpTop.Controls.Add(this.cmbTopStyle);
			this.grpTop.Controls.Add(this.label2);
			this.grpTop.Controls.Add(this.label1);
			this.grpTop.Controls.Add(this.nudTopWidth);
			this.grpTop.Location = new System.Drawing.Point(6, 6);
			this.grpTop.Name = "grpTop";
			this.grpTop.Size = new System.Drawing.Size(407, 61);
			this.grpTop.TabIndex = 0;
			this.grpTop.TabStop = false;
			this.grpTop.Text = "Top border";
			// 
			// pnlTopColor
			// 
			this.pnlTopColor.BackColor = System.Drawing.Color.White;
			this.pnlTopColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlTopColor.Location = new System.Drawing.Point(340, 23);
			this.pnlTopColor.Name = "pnlTopColor";
			this.pnlTopColor.Size = new System.Drawing.Size(55, 20);
			this.pnlTopColor.TabIndex = 2;
			this.pnlTopColor.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlTopColor_MouseClick);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(303, 27);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(31, 13);
			this.label3.TabIndex = 6;
			this.label3.Text = "Color";
			// 
			// cmbTopStyle
			// 
			this.cmbTopStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTopStyle.FormattingEnabled = true;
			this.cmbTopStyle.Location = new System.Drawing.Point(48, 22);
			this.cmbTopStyle.Name = "cmbTopStyle";
			this.cmbTopStyle.Size = new System.Drawing.Size(103, 21);
			this.cmbTopStyle.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 25);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(30, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Style";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(184, 25);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Width";
			// 
			// nudTopWidth
			// 
			this.nudTopWidth.Location = new System.Drawing.Point(225, 23);
			this.nudTopWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudTopWidth.Name = "nudTopWidth";
			this.nudTopWidth.Size = new System.Drawing.Size(44, 20);
			this.nudTopWidth.TabIndex = 1;
			this.nudTopWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(360, 375);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// grpBottom
			// 
			this.grpBottom.Controls.Add(this.pnlBottomColor);
			this.grpBottom.Controls.Add(this.label4);
			this.grpBottom.Controls.Add(this.cmbBottomStyle);
			this.grpBottom.Controls.Add(this.label5);
			this.grpBottom.Controls.Add(this.label6);
			this.grpBottom.Controls.Add(this.nudBottomWidth);
			this.grpBottom.Location = new System.Drawing.Point(6, 73);
			this.grpBottom.Name = "grpBottom";
			this.grpBottom.Size = new System.Drawing.Size(407, 61);
			this.grpBottom.TabIndex = 2;
			this.grpBottom.TabStop = false;
			this.grpBottom.Text = "Bottom border";
			// 
			// pnlBottomColor
			// 
			this.pnlBottomColor.BackColor = System.Drawing.Color.White;
			this.pnlBottomColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlBottomColor.Location = new System.Drawing.Point(340, 23);
			this.pnlBottomColor.Name = "pnlBottomColor";
			this.pnlBottomColor.Size = new System.Drawing.Size(55, 20);
			this.pnlBottomColor.TabIndex = 2;
			this.pnlBottomColor.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlBottomColor_MouseClick);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(303, 27);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(31, 13);
			this.label4.TabIndex = 6;
			this.label4.Text = "Color";
			// 
			// cmbBottomStyle
			// 
			this.cmbBottomStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbBottomStyle.FormattingEnabled = true;
			this.cmbBottomStyle.Location = new System.Drawing.Point(48, 22);
			this.cmbBottomStyle.Name = "cmbBottomStyle";
			this.cmbBottomStyle.Size = new System.Drawing.Size(103, 21);
			this.cmbBottomStyle.TabIndex = 0;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(12, 25);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(30, 13);
			this.label5.TabIndex = 2;
			this.label5.Text = "Style";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(184, 25);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(35, 13);
			this.label6.TabIndex = 1;
			this.label6.Text = "Width";
			// 
			// nudBottomWidth
			// 
			this.nudBottomWidth.Location = new System.Drawing.Point(225, 23);
			this.nudBottomWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudBottomWidth.Name = "nudBottomWidth";
			this.nudBottomWidth.Size = new System.Drawing.Size(44, 20);
			this.nudBottomWidth.TabIndex = 1;
			this.nudBottomWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// grpLeft
			// 
			this.grpLeft.Controls.Add(this.pnlLeftColor);
			this.grpLeft.Controls.Add(this.label7);
			this.grpLeft.Controls.Add(this.cmbLeftStyle);
			this.grpLeft.Controls.Add(this.label8);
			this.grpLeft.Controls.Add(this.label9);
			this.grpLeft.Controls.Add(this.nudLeftWidth);
			this.grpLeft.Location = new System.Drawing.Point(6, 140);
			this.grpLeft.Name = "grpLeft";
			this.grpLeft.Size = new System.Drawing.Size(407, 61);
			this.grpLeft.TabIndex = 3;
			this.grpLeft.TabStop = false;
			this.grpLeft.Text = "Left border";
			// 
			// pnlLeftColor
			// 
			this.pnlLeftColor.BackColor = System.Drawing.Color.White;
			this.pnlLeftColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlLeftColor.Location = new System.Drawing.Point(339, 22);
			this.pnlLeftColor.Name = "pnlLeftColor";
			this.pnlLeftColor.Size = new System.Drawing.Size(55, 20);
			this.pnlLeftColor.TabIndex = 2;
			this.pnlLeftColor.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlLeftColor_MouseClick);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(302, 26);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(31, 13);
			this.label7.TabIndex = 6;
			this.label7.Text = "Color";
			// 
			// cmbLeftStyle
			// 
			this.cmbLeftStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbLeftStyle.FormattingEnabled = true;
			this.cmbLeftStyle.Location = new System.Drawing.Point(48, 22);
			this.cmbLeftStyle.Name = "cmbLeftStyle";
			this.cmbLeftStyle.Size = new System.Drawing.Size(103, 21);
			this.cmbLeftStyle.TabIndex = 0;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(12, 25);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(30, 13);
			this.label8.TabIndex = 2;
			this.label8.Text = "Style";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(184, 25);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(35, 13);
			this.label9.TabIndex = 1;
			this.label9.Text = "Width";
			// 
			// nudLeftWidth
			// 
			this.nudLeftWidth.Location = new System.Drawing.Point(225, 23);
			this.nudLeftWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudLeftWidth.Name = "nudLeftWidth";
			this.nudLeftWidth.Size = new System.Drawing.Size(44, 20);
			this.nudLeftWidth.TabIndex = 1;
			this.nudLeftWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// grpRight
			// 
			this.grpRight.Controls.Add(this.pnlRightColor);
			this.grpRight.Controls.Add(this.label10);
			this.grpRight.Controls.Add(this.cmbRightStyle);
			this.grpRight.Controls.Add(this.label11);
			this.grpRight.Controls.Add(this.label12);
			this.grpRight.Controls.Add(this.nudRightWidth);
			this.grpRight.Location = new System.Drawing.Point(6, 207);
			this.grpRight.Name = "grpRight";
			this.grpRight.Size = new System.Drawing.Size(407, 61);
			this.grpRight.TabIndex = 4;
			this.grpRight.TabStop = false;
			this.grpRight.Text = "Right border";
			// 
			// pnlRightColor
			// 
			this.pnlRightColor.BackColor = System.Drawing.Color.White;
			this.pnlRightColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlRightColor.Location = new System.Drawing.Point(339, 23);
			this.pnlRightColor.Name = "pnlRightColor";
			this.pnlRightColor.Size = new System.Drawing.Size(55, 20);
			this.pnlRightColor.TabIndex = 2;
			this.pnlRightColor.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlRightColor_MouseClick);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(302, 28);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(31, 13);
			this.label10.TabIndex = 6;
			this.label10.Text = "Color";
			// 
			// cmbRightStyle
			// 
			this.cmbRightStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbRightStyle.FormattingEnabled = true;
			this.cmbRightStyle.Location = new System.Drawing.Point(48, 22);
			this.cmbRightStyle.Name = "cmbRightStyle";
			this.cmbRightStyle.Size = new System.Drawing.Size(103, 21);
			this.cmbRightStyle.TabIndex = 0;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(12, 25);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(30, 13);
			this.label11.TabIndex = 2;
			this.label11.Text = "Style";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(184, 25);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(35, 13);
			this.label12.TabIndex = 1;
			this.label12.Text = "Width";
			// 
			// nudRightWidth
			// 
			this.nudRightWidth.Location = new System.Drawing.Point(225, 23);
			this.nudRightWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudRightWidth.Name = "nudRightWidth";
			this.nudRightWidth.Size = new System.Drawing.Size(44, 20);
			this.nudRightWidth.TabIndex = 1;
			this.nudRightWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.Location = new System.Drawing.Point(279, 375);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(216, 48);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(16, 13);
			this.label13.TabIndex = 8;
			this.label13.Text = "pt";
			// 
			// chkFontStyle
			// 
			this.chkFontStyle.AutoSize = true;
			this.chkFontStyle.Location = new System.Drawing.Point(13, 100);
			this.chkFontStyle.Name = "chkFontStyle";
			this.chkFontStyle.Size = new System.Drawing.Size(49, 17);
			this.chkFontStyle.TabIndex = 5;
			this.chkFontStyle.Text = "Style";
			this.chkFontStyle.UseVisualStyleBackColor = true;
			this.chkFontStyle.CheckedChanged += new System.EventHandler(this.chkFontStyle_CheckedChanged);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.rbnStyleItalic);
			this.panel2.Controls.Add(this.rbnStyleNormal);
			this.panel2.Location = new System.Drawing.Point(95, 100);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(121, 17);
			this.panel2.TabIndex = 6;
			// 
			// rbnStyleItalic
			// 
			this.rbnStyleItalic.AutoSize = true;
			this.rbnStyleItalic.Enabled = false;
			this.rbnStyleItalic.Location = new System.Drawing.Point(71, 0);
			this.rbnStyleItalic.Name = "rbnStyleItalic";
			this.rbnStyleItalic.Size = new System.Drawing.Size(47, 17);
			this.rbnStyleItalic.TabIndex = 1;
			this.rbnStyleItalic.TabStop = true;
			this.rbnStyleItalic.Text = "Italic";
			this.rbnStyleItalic.UseVisualStyleBackColor = true;
			// 
			// rbnStyleNormal
			// 
			this.rbnStyleNormal.AutoSize = true;
			this.rbnStyleNormal.Enabled = false;
			this.rbnStyleNormal.Location = new System.Drawing.Point(0, 0);
			this.rbnStyleNormal.Name = "rbnStyleNormal";
			this.rbnStyleNormal.Size = new System.Drawing.Size(58, 17);
			this.rbnStyleNormal.TabIndex = 0;
			this.rbnStyleNormal.TabStop = true;
			this.rbnStyleNormal.Text = "Normal";
			this.rbnStyleNormal.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.rbnWeightBold);
			this.panel1.Controls.Add(this.rbnWeightNormal);
			this.panel1.Location = new System.Drawing.Point(95, 74);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(121, 17);
			this.panel1.TabIndex = 5;
			// 
			// rbnWeightBold
			// 
			this.rbnWeightBold.AutoSize = true;
			this.rbnWeightBold.Enabled = false;
			this.rbnWeightBold.Location = new System.Drawing.Point(71, 0);
			this.rbnWeightBold.Name = "rbnWeightBold";
			this.rbnWeightBold.Size = new System.Drawing.Size(46, 17);
			this.rbnWeightBold.TabIndex = 1;
			this.rbnWeightBold.TabStop = true;
			this.rbnWeightBold.Text = "Bold";
			this.rbnWeightBold.UseVisualStyleBackColor = true;
			// 
			// rbnWeightNormal
			// 
			this.rbnWeightNormal.AutoSize = true;
			this.rbnWeightNormal.Enabled = false;
			this.rbnWeightNormal.Location = new System.Drawing.Point(0, 0);
			this.rbnWeightNormal.Name = "rbnWeightNormal";
			this.rbnWeightNormal.Size = new System.Drawing.Size(58, 17);
			this.rbnWeightNormal.TabIndex = 0;
			this.rbnWeightNormal.TabStop = true;
			this.rbnWeightNormal.Text = "Normal";
			this.rbnWeightNormal.UseVisualStyleBackColor = true;
			// 
			// chkFontWeight
			// 
			this.chkFontWeight.AutoSize = true;
			this.chkFontWeight.Location = new System.Drawing.Point(13, 74);
			this.chkFontWeight.Name = "chkFontWeight";
			this.chkFontWeight.Size = new System.Drawing.Size(60, 17);
			this.chkFontWeight.TabIndex = 4;
			this.chkFontWeight.Text = "Weight";
			this.chkFontWeight.UseVisualStyleBackColor = true;
			this.chkFontWeight.CheckedChanged += new System.EventHandler(this.chkFontWeight_CheckedChanged);
			// 
			// nudFontSize
			// 
			this.nudFontSize.Enabled = false;
			this.nudFontSize.Location = new System.Drawing.Point(95, 46);
			this.nudFontSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudFontSize.Name = "nudFontSize";
			this.nudFontSize.Size = new System.Drawing.Size(121, 20);
			this.nudFontSize.TabIndex = 3;
			this.nudFontSize.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
			// 
			// chkFontSize
			// 
			this.chkFontSize.AutoSize = true;
			this.chkFontSize.Location = new System.Drawing.Point(13, 47);
			this.chkFontSize.Name = "chkFontSize";
			this.chkFontSize.Size = new System.Drawing.Size(46, 17);
			this.chkFontSize.TabIndex = 2;
			this.chkFontSize.Text = "Size";
			this.chkFontSize.UseVisualStyleBackColor = true;
			this.chkFontSize.CheckedChanged += new System.EventHandler(this.chkFontSize_CheckedChanged);
			// 
			// cmbFontFamily
			// 
			this.cmbFontFamily.BackColor = System.Drawing.SystemColors.Window;
			this.cmbFontFamily.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFontFamily.Enabled = false;
			this.cmbFontFamily.FormattingEnabled = true;
			this.cmbFontFamily.Location = new System.Drawing.Point(95, 19);
			this.cmbFontFamily.Name = "cmbFontFamily";
			this.cmbFontFamily.Size = new System.Drawing.Size(121, 21);
			this.cmbFontFamily.TabIndex = 1;
			// 
			// chkFontFamily
			// 
			this.chkFontFamily.AutoSize = true;
			this.chkFontFamily.Location = new System.Drawing.Point(13, 21);
			this.chkFontFamily.Name = "chkFontFamily";
			this.chkFontFamily.Size = new System.Drawing.Size(76, 17);
			this.chkFontFamily.TabIndex = 0;
			this.chkFontFamily.Text = "Font family";
			this.chkFontFamily.UseVisualStyleBackColor = true;
			this.chkFontFamily.CheckedChanged += new System.EventHandler(this.chkFontFamily_CheckedChanged);
			// 
			// tabControl
			// 
			this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl.Controls.Add(this.tabFont);
			this.tabControl.Controls.Add(this.tabBorder);
			this.tabControl.Controls.Add(this.tabCustomCss);
			this.tabControl.Location = new System.Drawing.Point(6, 6);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(429, 363);
			this.tabControl.TabIndex = 0;
			// 
			// tabFont
			// 
			this.tabFont.Controls.Add(this.groupBox1);
			this.tabFont.Location = new System.Drawing.Point(4, 22);
			this.tabFont.Name = "tabFont";
			this.tabFont.Padding = new System.Windows.Forms.Padding(3);
			this.tabFont.Size = new System.Drawing.Size(421, 337);
			this.tabFont.TabIndex = 0;
			this.tabFont.Text = "Font";
			this.tabFont.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.chkFontColor);
			this.groupBox1.Controls.Add(this.pnlFontColor);
			this.groupBox1.Controls.Add(this.chkFontFamily);
			this.groupBox1.Controls.Add(this.label13);
			this.groupBox1.Controls.Add(this.chkFontWeight);
			this.groupBox1.Controls.Add(this.cmbFontFamily);
			this.groupBox1.Controls.Add(this.panel2);
			this.groupBox1.Controls.Add(this.chkFontSize);
			this.groupBox1.Controls.Add(this.panel1);
			this.groupBox1.Controls.Add(this.chkFontStyle);
			this.groupBox1.Controls.Add(this.nudFontSize);
			this.groupBox1.Location = new System.Drawing.Point(3, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(415, 325);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Font";
			// 
			// chkFontColor
			// 
			this.chkFontColor.AutoSize = true;
			this.chkFontColor.Location = new System.Drawing.Point(13, 126);
			this.chkFontColor.Name = "chkFontColor";
			this.chkFontColor.Size = new System.Drawing.Size(50, 17);
			this.chkFontColor.TabIndex = 10;
			this.chkFontColor.Text = "Color";
			this.chkFontColor.UseVisualStyleBackColor = true;
			this.chkFontColor.CheckedChanged += new System.EventHandler(this.chkFontColor_CheckedChanged);
			// 
			// pnlFontColor
			// 
			this.pnlFontColor.BackColor = System.Drawing.Color.White;
			this.pnlFontColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlFontColor.Location = new System.Drawing.Point(95, 126);
			this.pnlFontColor.Name = "pnlFontColor";
			this.pnlFontColor.Size = new System.Drawing.Size(55, 20);
			this.pnlFontColor.TabIndex = 9;
			this.pnlFontColor.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlFontColor_MouseClick);
			// 
			// tabBorder
			// 
			this.tabBorder.Controls.Add(this.groupBox3);
			this.tabBorder.Controls.Add(this.groupBox2);
			this.tabBorder.Controls.Add(this.grpTop);
			this.tabBorder.Controls.Add(this.grpBottom);
			this.tabBorder.Controls.Add(this.grpLeft);
			this.tabBorder.Controls.Add(this.grpRight);
			this.tabBorder.Location = new System.Drawing.Point(4, 22);
			this.tabBorder.Name = "tabBorder";
			this.tabBorder.Padding = new System.Windows.Forms.Padding(3);
			this.tabBorder.Size = new System.Drawing.Size(421, 337);
			this.tabBorder.TabIndex = 1;
			this.tabBorder.Text = "Cell styling";
			this.tabBorder.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.chkBackgroundColor);
			this.groupBox2.Controls.Add(this.pnlBackgroundColor);
			this.groupBox2.Location = new System.Drawing.Point(6, 274);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(173, 60);
			this.groupBox2.TabIndex = 5;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Background";
			// 
			// chkBackgroundColor
			// 
			this.chkBackgroundColor.AutoSize = true;
			this.chkBackgroundColor.Location = new System.Drawing.Point(15, 22);
			this.chkBackgroundColor.Name = "chkBackgroundColor";
			this.chkBackgroundColor.Size = new System.Drawing.Size(50, 17);
			this.chkBackgroundColor.TabIndex = 12;
			this.chkBackgroundColor.Text = "Color";
			this.chkBackgroundColor.UseVisualStyleBackColor = true;
			this.chkBackgroundColor.CheckedChanged += new System.EventHandler(this.chkBackgroundColor_CheckedChanged);
			// 
			// pnlBackgroundColor
			// 
			this.pnlBackgroundColor.BackColor = System.Drawing.Color.White;
			this.pnlBackgroundColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlBackgroundColor.Location = new System.Drawing.Point(97, 22);
			this.pnlBackgroundColor.Name = "pnlBackgroundColor";
			this.pnlBackgroundColor.Size = new System.Drawing.Size(55, 20);
			this.pnlBackgroundColor.TabIndex = 11;
			this.pnlBackgroundColor.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlBackgroundColor_MouseClick);
			// 
			// tabCustomCss
			// 
			this.tabCustomCss.Controls.Add(this.txtCustomCss);
			this.tabCustomCss.Location = new System.Drawing.Point(4, 22);
			this.tabCustomCss.Name = "tabCustomCss";
			this.tabCustomCss.Padding = new System.Windows.Forms.Padding(3);
			this.tabCustomCss.Size = new System.Drawing.Size(421, 337);
			this.tabCustomCss.TabIndex = 2;
			this.tabCustomCss.Text = "Custom Styles";
			this.tabCustomCss.UseVisualStyleBackColor = true;
			// 
			// txtCustomCss
			// 
			this.txtCustomCss.AcceptsReturn = true;
			this.txtCustomCss.AcceptsTab = true;
			this.txtCustomCss.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtCustomCss.Location = new System.Drawing.Point(0, 0);
			this.txtCustomCss.Multiline = true;
			this.txtCustomCss.Name = "txtCustomCss";
			this.txtCustomCss.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtCustomCss.Size = new System.Drawing.Size(421, 337);
			this.txtCustomCss.TabIndex = 1;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.cmbTextAlign);
			this.groupBox3.Controls.Add(this.label14);
			this.groupBox3.Location = new System.Drawing.Point(185, 275);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(228, 59);
			this.groupBox3.TabIndex = 6;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Alignment";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(6, 26);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(53, 13);
			this.label14.TabIndex = 1;
			this.label14.Text = "Text align";
			// 
			// cmbTextAlign
			// 
			this.cmbTextAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTextAlign.FormattingEnabled = true;
			this.cmbTextAlign.Location = new System.Drawing.Point(65, 23);
			this.cmbTextAlign.Name = "cmbTextAlign";
			this.cmbTextAlign.Size = new System.Drawing.Size(150, 21);
			this.cmbTextAlign.TabIndex = 2;
			// 
			// MxStyleForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(441, 404);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.MinimumSize = new System.Drawing.Size(449, 368);
			this.Name = "MxStyleForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Style editor";
			this.grpTop.ResumeLayout(false);
			this.grpTop.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudTopWidth)).EndInit();
			this.grpBottom.ResumeLayout(false);
			this.grpBottom.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudBottomWidth)).EndInit();
			this.grpLeft.ResumeLayout(false);
			this.grpLeft.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudLeftWidth)).EndInit();
			this.grpRight.ResumeLayout(false);
			this.grpRight.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudRightWidth)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudFontSize)).EndInit();
			this.tabControl.ResumeLayout(false);
			this.tabFont.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tabBorder.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.tabCustomCss.ResumeLayout(false);
			this.tabCustomCss.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
