namespace Zenranix.Modeler.DomainModels
{
    partial class ValidationRuleEditor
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtMessage = new System.Windows.Forms.TextBox();
            this.cmbMembers = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.txtRangeMaxValue = new System.Windows.Forms.TextBox();
            this.cmbRangeMaxAttr = new System.Windows.Forms.ComboBox();
            this.rbnRangeMaxAttribute = new System.Windows.Forms.RadioButton();
            this.rbnRangeMaxValue = new System.Windows.Forms.RadioButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rbnRangeMinValue = new System.Windows.Forms.RadioButton();
            this.rbnRangeMinAttribute = new System.Windows.Forms.RadioButton();
            this.txtRangeMinValue = new System.Windows.Forms.TextBox();
            this.cmbRangeMinAttr = new System.Windows.Forms.ComboBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.txtEqualsValue = new System.Windows.Forms.TextBox();
            this.cmbEqualsAttr = new System.Windows.Forms.ComboBox();
            this.rbnEqualsAttribute = new System.Windows.Forms.RadioButton();
            this.rbnEqualsValue = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtMaxLength = new System.Windows.Forms.TextBox();
            this.rbnUnique = new System.Windows.Forms.RadioButton();
            this.chkSmaller = new System.Windows.Forms.CheckBox();
            this.chkGreater = new System.Windows.Forms.CheckBox();
            this.rbnRequired = new System.Windows.Forms.RadioButton();
            this.rbnRange = new System.Windows.Forms.RadioButton();
            this.rbnEquals = new System.Windows.Forms.RadioButton();
            this.rbnRegularExpression = new System.Windows.Forms.RadioButton();
            this.rbnMaxLength = new System.Windows.Forms.RadioButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.txtRegEx = new System.Windows.Forms.TextBox();
            this.btnSelectRegEx = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtMessage);
            this.groupBox1.Controls.Add(this.cmbMembers);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(8, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(514, 118);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "General";
            // 
            // txtMessage
            // 
            this.txtMessage.Location = new System.Drawing.Point(100, 46);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.Size = new System.Drawing.Size(405, 64);
            this.txtMessage.TabIndex = 3;
            // 
            // cmbMembers
            // 
            this.cmbMembers.DisplayMember = "Name";
            this.cmbMembers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMembers.FormattingEnabled = true;
            this.cmbMembers.Location = new System.Drawing.Point(100, 19);
            this.cmbMembers.Name = "cmbMembers";
            this.cmbMembers.Size = new System.Drawing.Size(405, 21);
            this.cmbMembers.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Error message";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(46, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Attribute";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.panel4);
            this.groupBox2.Controls.Add(this.panel3);
            this.groupBox2.Controls.Add(this.panel2);
            this.groupBox2.Controls.Add(this.panel1);
            this.groupBox2.Location = new System.Drawing.Point(8, 127);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(514, 326);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Rule";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.txtRangeMaxValue);
            this.panel4.Controls.Add(this.cmbRangeMaxAttr);
            this.panel4.Controls.Add(this.rbnRangeMaxAttribute);
            this.panel4.Controls.Add(this.rbnRangeMaxValue);
            this.panel4.Location = new System.Drawing.Point(49, 215);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(457, 21);
            this.panel4.TabIndex = 3;
            // 
            // txtRangeMaxValue
            // 
            this.txtRangeMaxValue.Location = new System.Drawing.Point(61, 0);
            this.txtRangeMaxValue.Name = "txtRangeMaxValue";
            this.txtRangeMaxValue.Size = new System.Drawing.Size(150, 20);
            this.txtRangeMaxValue.TabIndex = 21;
            // 
            // cmbRangeMaxAttr
            // 
            this.cmbRangeMaxAttr.DisplayMember = "Name";
            this.cmbRangeMaxAttr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRangeMaxAttr.FormattingEnabled = true;
            this.cmbRangeMaxAttr.Location = new System.Drawing.Point(306, 0);
            this.cmbRangeMaxAttr.Name = "cmbRangeMaxAttr";
            this.cmbRangeMaxAttr.Size = new System.Drawing.Size(150, 21);
            this.cmbRangeMaxAttr.TabIndex = 22;
            // 
            // rbnRangeMaxAttribute
            // 
            this.rbnRangeMaxAttribute.AutoSize = true;
            this.rbnRangeMaxAttribute.Location = new System.Drawing.Point(236, 1);
            this.rbnRangeMaxAttribute.Name = "rbnRangeMaxAttribute";
            this.rbnRangeMaxAttribute.Size = new System.Drawing.Size(64, 17);
            this.rbnRangeMaxAttribute.TabIndex = 20;
            this.rbnRangeMaxAttribute.TabStop = true;
            this.rbnRangeMaxAttribute.Text = "Attribute";
            this.rbnRangeMaxAttribute.UseVisualStyleBackColor = true;
            this.rbnRangeMaxAttribute.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // rbnRangeMaxValue
            // 
            this.rbnRangeMaxValue.AutoSize = true;
            this.rbnRangeMaxValue.Location = new System.Drawing.Point(3, 1);
            this.rbnRangeMaxValue.Name = "rbnRangeMaxValue";
            this.rbnRangeMaxValue.Size = new System.Drawing.Size(52, 17);
            this.rbnRangeMaxValue.TabIndex = 19;
            this.rbnRangeMaxValue.TabStop = true;
            this.rbnRangeMaxValue.Text = "Value";
            this.rbnRangeMaxValue.UseVisualStyleBackColor = true;
            this.rbnRangeMaxValue.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rbnRangeMinValue);
            this.panel3.Controls.Add(this.rbnRangeMinAttribute);
            this.panel3.Controls.Add(this.txtRangeMinValue);
            this.panel3.Controls.Add(this.cmbRangeMinAttr);
            this.panel3.Location = new System.Drawing.Point(49, 170);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(457, 21);
            this.panel3.TabIndex = 2;
            // 
            // rbnRangeMinValue
            // 
            this.rbnRangeMinValue.AutoSize = true;
            this.rbnRangeMinValue.Location = new System.Drawing.Point(3, 3);
            this.rbnRangeMinValue.Name = "rbnRangeMinValue";
            this.rbnRangeMinValue.Size = new System.Drawing.Size(52, 17);
            this.rbnRangeMinValue.TabIndex = 15;
            this.rbnRangeMinValue.TabStop = true;
            this.rbnRangeMinValue.Text = "Value";
            this.rbnRangeMinValue.UseVisualStyleBackColor = true;
            this.rbnRangeMinValue.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // rbnRangeMinAttribute
            // 
            this.rbnRangeMinAttribute.AutoSize = true;
            this.rbnRangeMinAttribute.Location = new System.Drawing.Point(236, 1);
            this.rbnRangeMinAttribute.Name = "rbnRangeMinAttribute";
            this.rbnRangeMinAttribute.Size = new System.Drawing.Size(64, 17);
            this.rbnRangeMinAttribute.TabIndex = 16;
            this.rbnRangeMinAttribute.TabStop = true;
            this.rbnRangeMinAttribute.Text = "Attribute";
            this.rbnRangeMinAttribute.UseVisualStyleBackColor = true;
            this.rbnRangeMinAttribute.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // txtRangeMinValue
            // 
            this.txtRangeMinValue.Location = new System.Drawing.Point(61, 0);
            this.txtRangeMinValue.Name = "txtRangeMinValue";
            this.txtRangeMinValue.Size = new System.Drawing.Size(150, 20);
            this.txtRangeMinValue.TabIndex = 17;
            // 
            // cmbRangeMinAttr
            // 
            this.cmbRangeMinAttr.DisplayMember = "Name";
            this.cmbRangeMinAttr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRangeMinAttr.FormattingEnabled = true;
            this.cmbRangeMinAttr.Location = new System.Drawing.Point(306, 0);
            this.cmbRangeMinAttr.Name = "cmbRangeMinAttr";
            this.cmbRangeMinAttr.Size = new System.Drawing.Size(150, 21);
            this.cmbRangeMinAttr.TabIndex = 18;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.txtEqualsValue);
            this.panel2.Controls.Add(this.cmbEqualsAttr);
            this.panel2.Controls.Add(this.rbnEqualsAttribute);
            this.panel2.Controls.Add(this.rbnEqualsValue);
            this.panel2.Location = new System.Drawing.Point(50, 87);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(455, 21);
            this.panel2.TabIndex = 1;
            // 
            // txtEqualsValue
            // 
            this.txtEqualsValue.Location = new System.Drawing.Point(61, 0);
            this.txtEqualsValue.Name = "txtEqualsValue";
            this.txtEqualsValue.Size = new System.Drawing.Size(150, 20);
            this.txtEqualsValue.TabIndex = 11;
            // 
            // cmbEqualsAttr
            // 
            this.cmbEqualsAttr.DisplayMember = "Name";
            this.cmbEqualsAttr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEqualsAttr.FormattingEnabled = true;
            this.cmbEqualsAttr.Location = new System.Drawing.Point(306, 0);
            this.cmbEqualsAttr.Name = "cmbEqualsAttr";
            this.cmbEqualsAttr.Size = new System.Drawing.Size(150, 21);
            this.cmbEqualsAttr.TabIndex = 14;
            // 
            // rbnEqualsAttribute
            // 
            this.rbnEqualsAttribute.AutoSize = true;
            this.rbnEqualsAttribute.Location = new System.Drawing.Point(236, 2);
            this.rbnEqualsAttribute.Name = "rbnEqualsAttribute";
            this.rbnEqualsAttribute.Size = new System.Drawing.Size(64, 17);
            this.rbnEqualsAttribute.TabIndex = 13;
            this.rbnEqualsAttribute.TabStop = true;
            this.rbnEqualsAttribute.Text = "Attribute";
            this.rbnEqualsAttribute.UseVisualStyleBackColor = true;
            this.rbnEqualsAttribute.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // rbnEqualsValue
            // 
            this.rbnEqualsValue.AutoSize = true;
            this.rbnEqualsValue.Location = new System.Drawing.Point(3, 2);
            this.rbnEqualsValue.Name = "rbnEqualsValue";
            this.rbnEqualsValue.Size = new System.Drawing.Size(52, 17);
            this.rbnEqualsValue.TabIndex = 12;
            this.rbnEqualsValue.TabStop = true;
            this.rbnEqualsValue.Text = "Value";
            this.rbnEqualsValue.UseVisualStyleBackColor = true;
            this.rbnEqualsValue.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSelectRegEx);
            this.panel1.Controls.Add(this.txtRegEx);
            this.panel1.Controls.Add(this.txtMaxLength);
            this.panel1.Controls.Add(this.rbnUnique);
            this.panel1.Controls.Add(this.chkSmaller);
            this.panel1.Controls.Add(this.chkGreater);
            this.panel1.Controls.Add(this.rbnRequired);
            this.panel1.Controls.Add(this.rbnRange);
            this.panel1.Controls.Add(this.rbnEquals);
            this.panel1.Controls.Add(this.rbnRegularExpression);
            this.panel1.Controls.Add(this.rbnMaxLength);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(3, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(507, 307);
            this.panel1.TabIndex = 0;
            // 
            // txtMaxLength
            // 
            this.txtMaxLength.Location = new System.Drawing.Point(139, 276);
            this.txtMaxLength.Name = "txtMaxLength";
            this.txtMaxLength.Size = new System.Drawing.Size(121, 20);
            this.txtMaxLength.TabIndex = 27;
            // 
            // rbnUnique
            // 
            this.rbnUnique.AutoSize = true;
            this.rbnUnique.Location = new System.Drawing.Point(6, 27);
            this.rbnUnique.Name = "rbnUnique";
            this.rbnUnique.Size = new System.Drawing.Size(59, 17);
            this.rbnUnique.TabIndex = 12;
            this.rbnUnique.TabStop = true;
            this.rbnUnique.Text = "Unique";
            this.rbnUnique.UseVisualStyleBackColor = true;
            // 
            // chkSmaller
            // 
            this.chkSmaller.AutoSize = true;
            this.chkSmaller.Location = new System.Drawing.Point(27, 180);
            this.chkSmaller.Name = "chkSmaller";
            this.chkSmaller.Size = new System.Drawing.Size(167, 17);
            this.chkSmaller.TabIndex = 11;
            this.chkSmaller.Text = "Smaller than or equal to  ( <= )";
            this.chkSmaller.UseVisualStyleBackColor = true;
            this.chkSmaller.CheckedChanged += new System.EventHandler(this.chkSmaller_CheckedChanged);
            // 
            // chkGreater
            // 
            this.chkGreater.AutoSize = true;
            this.chkGreater.Location = new System.Drawing.Point(27, 136);
            this.chkGreater.Name = "chkGreater";
            this.chkGreater.Size = new System.Drawing.Size(165, 17);
            this.chkGreater.TabIndex = 10;
            this.chkGreater.Text = "Greater than or equal to ( >= )";
            this.chkGreater.UseVisualStyleBackColor = true;
            this.chkGreater.CheckedChanged += new System.EventHandler(this.chkGreater_CheckedChanged);
            // 
            // rbnRequired
            // 
            this.rbnRequired.AutoSize = true;
            this.rbnRequired.Location = new System.Drawing.Point(6, 4);
            this.rbnRequired.Name = "rbnRequired";
            this.rbnRequired.Size = new System.Drawing.Size(68, 17);
            this.rbnRequired.TabIndex = 5;
            this.rbnRequired.TabStop = true;
            this.rbnRequired.Text = "Required";
            this.rbnRequired.UseVisualStyleBackColor = true;
            this.rbnRequired.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // rbnRange
            // 
            this.rbnRange.AutoSize = true;
            this.rbnRange.Location = new System.Drawing.Point(6, 112);
            this.rbnRange.Name = "rbnRange";
            this.rbnRange.Size = new System.Drawing.Size(57, 17);
            this.rbnRange.TabIndex = 7;
            this.rbnRange.TabStop = true;
            this.rbnRange.Text = "Range";
            this.rbnRange.UseVisualStyleBackColor = true;
            this.rbnRange.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // rbnEquals
            // 
            this.rbnEquals.AutoSize = true;
            this.rbnEquals.Location = new System.Drawing.Point(6, 51);
            this.rbnEquals.Name = "rbnEquals";
            this.rbnEquals.Size = new System.Drawing.Size(57, 17);
            this.rbnEquals.TabIndex = 6;
            this.rbnEquals.TabStop = true;
            this.rbnEquals.Text = "Equals";
            this.rbnEquals.UseVisualStyleBackColor = true;
            this.rbnEquals.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // rbnRegularExpression
            // 
            this.rbnRegularExpression.AutoSize = true;
            this.rbnRegularExpression.Location = new System.Drawing.Point(6, 241);
            this.rbnRegularExpression.Name = "rbnRegularExpression";
            this.rbnRegularExpression.Size = new System.Drawing.Size(115, 17);
            this.rbnRegularExpression.TabIndex = 8;
            this.rbnRegularExpression.TabStop = true;
            this.rbnRegularExpression.Text = "Regular expression";
            this.rbnRegularExpression.UseVisualStyleBackColor = true;
            this.rbnRegularExpression.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // rbnMaxLength
            // 
            this.rbnMaxLength.AutoSize = true;
            this.rbnMaxLength.Location = new System.Drawing.Point(6, 277);
            this.rbnMaxLength.Name = "rbnMaxLength";
            this.rbnMaxLength.Size = new System.Drawing.Size(101, 17);
            this.rbnMaxLength.TabIndex = 9;
            this.rbnMaxLength.TabStop = true;
            this.rbnMaxLength.Text = "Maximum length";
            this.rbnMaxLength.UseVisualStyleBackColor = true;
            this.rbnMaxLength.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(447, 459);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(366, 459);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // txtRegEx
            // 
            this.txtRegEx.Location = new System.Drawing.Point(139, 240);
            this.txtRegEx.Name = "txtRegEx";
            this.txtRegEx.ReadOnly = true;
            this.txtRegEx.Size = new System.Drawing.Size(208, 20);
            this.txtRegEx.TabIndex = 28;
            // 
            // btnSelectRegEx
            // 
            this.btnSelectRegEx.Location = new System.Drawing.Point(353, 240);
            this.btnSelectRegEx.Name = "btnSelectRegEx";
            this.btnSelectRegEx.Size = new System.Drawing.Size(60, 20);
            this.btnSelectRegEx.TabIndex = 29;
            this.btnSelectRegEx.Text = "Select...";
            this.btnSelectRegEx.UseVisualStyleBackColor = true;
            this.btnSelectRegEx.Click += new System.EventHandler(this.btnSelectRegEx_Click);
            // 
            // ValidationRuleEditor
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(530, 490);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ValidationRuleEditor";
            this.Text = "Validation Rule";
            this.Shown += new System.EventHandler(this.ValidationRuleEditor_Shown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtMessage;
        private System.Windows.Forms.ComboBox cmbMembers;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TextBox txtRangeMaxValue;
        private System.Windows.Forms.ComboBox cmbRangeMaxAttr;
        private System.Windows.Forms.RadioButton rbnRangeMaxAttribute;
        private System.Windows.Forms.RadioButton rbnRangeMaxValue;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RadioButton rbnRangeMinValue;
        private System.Windows.Forms.RadioButton rbnRangeMinAttribute;
        private System.Windows.Forms.TextBox txtRangeMinValue;
        private System.Windows.Forms.ComboBox cmbRangeMinAttr;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ComboBox cmbEqualsAttr;
        private System.Windows.Forms.RadioButton rbnEqualsAttribute;
        private System.Windows.Forms.RadioButton rbnEqualsValue;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbnRequired;
        private System.Windows.Forms.RadioButton rbnRange;
        private System.Windows.Forms.RadioButton rbnEquals;
        private System.Windows.Forms.RadioButton rbnRegularExpression;
        private System.Windows.Forms.RadioButton rbnMaxLength;
        private System.Windows.Forms.TextBox txtMaxLength;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.CheckBox chkSmaller;
        private System.Windows.Forms.CheckBox chkGreater;
        private System.Windows.Forms.TextBox txtEqualsValue;
        private System.Windows.Forms.RadioButton rbnUnique;
        private System.Windows.Forms.Button btnSelectRegEx;
        private System.Windows.Forms.TextBox txtRegEx;


    }
}
