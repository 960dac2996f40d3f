/*
 * Shows a borderless popup of template buttons for a layout grid row and records which one the
 * user clicks. Each button's Tag drives everything: "duplicate" sets ShouldDuplicate, any other
 * tag is parsed as column weights, and the same tag names the button's normal and hover images.
 * Callers read ShouldDuplicate or ColumnWeights after the dialog returns OK; Cancel leaves both at
 * their defaults.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Zenranix.Modeler.WebUI.Properties;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutGrids
{
	public class LayoutGridRowTemplateSelector : Form
	{
	    private int[] columnWeights;
	    private readonly ResourceManager resourceManager;
	    private bool shouldDuplicate;

        public bool ShouldDuplicate
        {
            get { return shouldDuplicate; }
        }

        public LayoutGridRowTemplateSelector(Point location, bool withDuplicate)
        {
            InitializeComponent();
            Location = location;
            resourceManager = new ResourceManager(typeof (Resources));
            // When false, the duplicate button cannot be chosen, so ShouldDuplicate stays false.
            btnDuplicate.Enabled = withDuplicate;
        }

	    public int[] ColumnWeights
	    {
	        get { return columnWeights; }
	    }

	    private void btn_MouseEnter(object sender, EventArgs e)
	    {
	        var button = (Button) sender;
	        // Focusing the hovered button makes the previously focused one raise Leave and restore
	        // its normal image, so mouse hover and keyboard focus highlight the same button.
	        button.Select();
	        UpdateImage(button, true);
	    }

	    private void btn_MouseLeave(object sender, EventArgs e)
        {
            UpdateImage((Button) sender, false);
        }

	    private void btn_Click(object sender, EventArgs e)
	    {
	        var button = (Button)sender;
            var tag = (string)button.Tag;
            if (tag == "duplicate")
            {
                shouldDuplicate = true;
            }
            else
	        {
                shouldDuplicate = false;
	            // Tag "3_6_3" yields [3, 6, 3] and "12" yields [12]; every tag set on these
	            // buttons sums to 12.
	            columnWeights = tag.Split('_').Select(int.Parse).ToArray();	            
	        }
            DialogResult = DialogResult.OK;
	        Close();
	    }

        private void UpdateImage(Button button, bool hover)
	    {
	        // Tag "6_6" gives key "_6_6" normally and "_6_6_hover" while the button is hovered or
	        // focused.
	        var key = string.Format("_{0}{1}", button.Tag, hover ? "_hover" : "");            
	        button.Image = (Image) resourceManager.GetObject(key);
	    }

	    protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.btnCancel = new System.Windows.Forms.Button();
            this.btn12 = new System.Windows.Forms.Button();
            this.btn3333 = new System.Windows.Forms.Button();
            this.btn444 = new System.Windows.Forms.Button();
            this.btn363 = new System.Windows.Forms.Button();
            this.btn93 = new System.Windows.Forms.Button();
            this.btn39 = new System.Windows.Forms.Button();
            this.btn66 = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnDuplicate = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(-2, 171);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(1092, 44);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btn12
            // 
            this.btn12.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btn12.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn12.Image = global::Zenranix.Modeler.WebUI.Properties.Resources._12;
            this.btn12.Location = new System.Drawing.Point(156, 23);
            this.btn12.Margin = new System.Windows.Forms.Padding(6);
            this.btn12.Name = "btn12";
            this.btn12.Size = new System.Drawing.Size(120, 115);
            this.btn12.TabIndex = 2;
            this.btn12.Tag = "12";
            this.btn12.Text = "full";
            this.btn12.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn12.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btn12.UseVisualStyleBackColor = true;
            this.btn12.Click += new System.EventHandler(this.btn_Click);
            this.btn12.Enter += new System.EventHandler(this.btn_MouseEnter);
            this.btn12.Leave += new System.EventHandler(this.btn_MouseLeave);
            this.btn12.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            this.btn12.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            // 
            // btn3333
            // 
            this.btn3333.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btn3333.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn3333.Image = global::Zenranix.Modeler.WebUI.Properties.Resources._3_3_3_3;
            this.btn3333.Location = new System.Drawing.Point(948, 23);
            this.btn3333.Margin = new System.Windows.Forms.Padding(6);
            this.btn3333.Name = "btn3333";
            this.btn3333.Size = new System.Drawing.Size(120, 115);
            this.btn3333.TabIndex = 8;
            this.btn3333.Tag = "3_3_3_3";
            this.btn3333.Text = "3,3,3,3";
            this.btn3333.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn3333.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btn3333.UseVisualStyleBackColor = true;
            this.btn3333.Click += new System.EventHandler(this.btn_Click);
            this.btn3333.Enter += new System.EventHandler(this.btn_MouseEnter);
            this.btn3333.Leave += new System.EventHandler(this.btn_MouseLeave);
            this.btn3333.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            this.btn3333.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            // 
            // btn444
            // 
            this.btn444.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btn444.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn444.Image = global::Zenranix.Modeler.WebUI.Properties.Resources._4_4_4;
            this.btn444.Location = new System.Drawing.Point(816, 23);
            this.btn444.Margin = new System.Windows.Forms.Padding(6);
            this.btn444.Name = "btn444";
            this.btn444.Size = new System.Drawing.Size(120, 115);
            this.btn444.TabIndex = 7;
            this.btn444.Tag = "4_4_4";
            this.btn444.Text = "4,4,4";
            this.btn444.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn444.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btn444.UseVisualStyleBackColor = true;
            this.btn444.Click += new System.EventHandler(this.btn_Click);
            this.btn444.Enter += new System.EventHandler(this.btn_MouseEnter);
            this.btn444.Leave += new System.EventHandler(this.btn_MouseLeave);
            this.btn444.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            this.btn444.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            // 
            // btn363
            // 
            this.btn363.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btn363.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn363.Image = global::Zenranix.Modeler.WebUI.Properties.Resources._3_6_3;
            this.btn363.Location = new System.Drawing.Point(684, 23);
            this.btn363.Margin = new System.Windows.Forms.Padding(6);
            this.btn363.Name = "btn363";
            this.btn363.Size = new System.Drawing.Size(120, 115);
            this.btn363.TabIndex = 6;
            this.btn363.Tag = "3_6_3";
            this.btn363.Text = "3,6,3";
            this.btn363.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn363.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btn363.UseVisualStyleBackColor = true;
            this.btn363.Click += new System.EventHandler(this.btn_Click);
            this.btn363.Enter += new System.EventHandler(this.btn_MouseEnter);
            this.btn363.Leave += new System.EventHandler(this.btn_MouseLeave);
            this.btn363.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            this.btn363.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            // 
            // btn93
            // 
            this.btn93.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btn93.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn93.Image = global::Zenranix.Modeler.WebUI.Properties.Resources._9_3;
            this.btn93.Location = new System.Drawing.Point(552, 23);
            this.btn93.Margin = new System.Windows.Forms.Padding(6);
            this.btn93.Name = "btn93";
            this.btn93.Size = new System.Drawing.Size(120, 115);
            this.btn93.TabIndex = 5;
            this.btn93.Tag = "9_3";
            this.btn93.Text = "9,3";
            this.btn93.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn93.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btn93.UseVisualStyleBackColor = true;
            this.btn93.Click += new System.EventHandler(this.btn_Click);
            this.btn93.Enter += new System.EventHandler(this.btn_MouseEnter);
            this.btn93.Leave += new System.EventHandler(this.btn_MouseLeave);
            this.btn93.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            this.btn93.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            // 
            // btn39
            // 
            this.btn39.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btn39.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn39.Image = global::Zenranix.Modeler.WebUI.Properties.Resources._3_9;
            this.btn39.Location = new System.Drawing.Point(420, 23);
            this.btn39.Margin = new System.Windows.Forms.Padding(6);
            this.btn39.Name = "btn39";
            this.btn39.Size = new System.Drawing.Size(120, 115);
            this.btn39.TabIndex = 4;
            this.btn39.Tag = "3_9";
            this.btn39.Text = "3,9";
            this.btn39.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn39.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btn39.UseVisualStyleBackColor = true;
            this.btn39.Click += new System.EventHandler(this.btn_Click);
            this.btn39.Enter += new System.EventHandler(this.btn_MouseEnter);
            this.btn39.Leave += new System.EventHandler(this.btn_MouseLeave);
            this.btn39.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            this.btn39.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            // 
            // btn66
            // 
            this.btn66.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btn66.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn66.Image = global::Zenranix.Modeler.WebUI.Properties.Resources._6_6;
            this.btn66.Location = new System.Drawing.Point(288, 23);
            this.btn66.Margin = new System.Windows.Forms.Padding(6);
            this.btn66.Name = "btn66";
            this.btn66.Size = new System.Drawing.Size(120, 115);
            this.btn66.TabIndex = 3;
            this.btn66.Tag = "6_6";
            this.btn66.Text = "6,6";
            this.btn66.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn66.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btn66.UseVisualStyleBackColor = true;
            this.btn66.Click += new System.EventHandler(this.btn_Click);
            this.btn66.Enter += new System.EventHandler(this.btn_MouseEnter);
            this.btn66.Leave += new System.EventHandler(this.btn_MouseLeave);
            this.btn66.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            this.btn66.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.btnDuplicate);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btn12);
            this.panel1.Controls.Add(this.btn3333);
            this.panel1.Controls.Add(this.btn444);
            this.panel1.Controls.Add(this.btn363);
            this.panel1.Controls.Add(this.btn93);
            this.panel1.Controls.Add(this.btn39);
            this.panel1.Controls.Add(this.btn66);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1092, 217);
            this.panel1.TabIndex = 8;
            // 
            // btnDuplicate
            // 
            this.btnDuplicate.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnDuplicate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDuplicate.Image = global::Zenranix.Modeler.WebUI.Properties.Resources._duplicate;
            this.btnDuplicate.Location = new System.Drawing.Point(24, 23);
            this.btnDuplicate.Margin = new System.Windows.Forms.Padding(6);
            this.btnDuplicate.Name = "btnDuplicate";
            this.btnDuplicate.Size = new System.Drawing.Size(120, 115);
            this.btnDuplicate.TabIndex = 1;
            this.btnDuplicate.Tag = "duplicate";
            this.btnDuplicate.Text = "duplicate";
            this.btnDuplicate.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnDuplicate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnDuplicate.UseVisualStyleBackColor = true;
            this.btnDuplicate.Click += new System.EventHandler(this.btn_Click);
            this.btnDuplicate.Enter += new System.EventHandler(this.btn_MouseEnter);
            this.btnDuplicate.Leave += new System.EventHandler(this.btn_MouseLeave);
            this.btnDuplicate.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            this.btnDuplicate.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            // 
            // LayoutGridRowTemplateSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(1092, 217);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "LayoutGridRowTemplateSelector";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "LayoutGridRowTemplateSelector";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components = null;
		private Button btnCancel;
		private Button btn12;
		private Button btn3333;
		private Button btn444;
		private Button btn363;
		private Button btn93;
		private Button btn39;
		private Button btn66;
		private Panel panel1;
		private Button btnDuplicate;
	}
}
