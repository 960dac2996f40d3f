namespace Zenranix.Modeler.VersionControl.MergeForm
{
    partial class RevMergeWizardControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            radioButton1 = new System.Windows.Forms.RadioButton();
            label1 = new System.Windows.Forms.Label();
            radioButton3 = new System.Windows.Forms.RadioButton();
            label3 = new System.Windows.Forms.Label();
            radioButton2 = new System.Windows.Forms.RadioButton();
            label2 = new System.Windows.Forms.Label();
            flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            flowLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // radioButton1
            // 
            radioButton1.AutoSize = true;
            radioButton1.Location = new System.Drawing.Point(3, 3);
            radioButton1.Name = "radioButton1";
            radioButton1.Size = new System.Drawing.Size(85, 17);
            radioButton1.TabIndex = 0;
            radioButton1.TabStop = true;
            radioButton1.Text = "radioButton1";
            radioButton1.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(23, 23);
            label1.Margin = new System.Windows.Forms.Padding(23, 0, 3, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(400, 26);
            label1.TabIndex = 1;
            label1.Text = "label1";
            // 
            // radioButton3
            // 
            radioButton3.AutoSize = true;
            radioButton3.Location = new System.Drawing.Point(3, 101);
            radioButton3.Name = "radioButton3";
            radioButton3.Size = new System.Drawing.Size(85, 17);
            radioButton3.TabIndex = 4;
            radioButton3.TabStop = true;
            radioButton3.Text = "radioButton4";
            radioButton3.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            label3.Location = new System.Drawing.Point(23, 121);
            label3.Margin = new System.Windows.Forms.Padding(23, 0, 3, 0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(400, 26);
            label3.TabIndex = 5;
            label3.Text = "label4";
            // 
            // radioButton2
            // 
            radioButton2.AutoSize = true;
            radioButton2.Location = new System.Drawing.Point(3, 52);
            radioButton2.Name = "radioButton2";
            radioButton2.Size = new System.Drawing.Size(85, 17);
            radioButton2.TabIndex = 2;
            radioButton2.TabStop = true;
            radioButton2.Text = "radioButton2";
            radioButton2.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            label2.Location = new System.Drawing.Point(23, 72);
            label2.Margin = new System.Windows.Forms.Padding(23, 0, 3, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(400, 26);
            label2.TabIndex = 3;
            label2.Text = "label2";
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.AutoSize = true;
            flowLayoutPanel1.Controls.Add(radioButton1);
            flowLayoutPanel1.Controls.Add(label1);
            flowLayoutPanel1.Controls.Add(radioButton2);
            flowLayoutPanel1.Controls.Add(label2);
            flowLayoutPanel1.Controls.Add(radioButton3);
            flowLayoutPanel1.Controls.Add(label3);
            flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new System.Drawing.Size(426, 147);
            flowLayoutPanel1.TabIndex = 0;
            // 
            // RevMergeWizardControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSize = true;
            Controls.Add(flowLayoutPanel1);
            Name = "RevMergeWizardControl";
            Size = new System.Drawing.Size(429, 150);
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        public System.Windows.Forms.RadioButton radioButton1;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.RadioButton radioButton3;
        public System.Windows.Forms.Label label3;
        public System.Windows.Forms.RadioButton radioButton2;
        public System.Windows.Forms.Label label2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    }
}
