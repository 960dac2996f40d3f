using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.TextEditor
{
  partial class TextEditorControl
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
        components.Dispose();
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      this.rtfText = new Zenranix.Modeler.Utility.TextEditor.RicherTextBox();
      this.grdErrors = new System.Windows.Forms.DataGridView();
      this.Column1 = new System.Windows.Forms.DataGridViewImageColumn();
      this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      ((System.ComponentModel.ISupportInitialize)(this.grdErrors)).BeginInit();
      this.SuspendLayout();
      // 
      // rtfText
      // 
      this.rtfText.AcceptsTab = true;
      this.rtfText.DetectUrls = false;
      this.rtfText.Dock = DockStyle.Fill;
      this.rtfText.HideSelection = false;
      this.rtfText.Location = new System.Drawing.Point(0, 0);
      this.rtfText.Name = "rtfText";
      this.rtfText.SelectionAlignment = TextAlign.Left;
      this.rtfText.Size = new System.Drawing.Size(709, 167);
      this.rtfText.TabIndex = 0;
      this.rtfText.Text = "";
      this.rtfText.WordWrap = false;
      this.rtfText.SelectionChanged += new System.EventHandler(this.rtfText_SelectionChanged);
      this.rtfText.TextChanged += new System.EventHandler(this.rtfText_TextChanged);
      this.rtfText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.rtfText_KeyPress);
      this.rtfText.Leave += new System.EventHandler(this.rtfText_Leave);
      this.rtfText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rtfText_MouseDown);
      // 
      // grdErrors
      // 
      this.grdErrors.AllowUserToAddRows = false;
      this.grdErrors.AllowUserToDeleteRows = false;
      this.grdErrors.AllowUserToResizeRows = false;
      this.grdErrors.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      this.grdErrors.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
      this.grdErrors.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.grdErrors.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.grdErrors.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column4,
            this.Column3});
      this.grdErrors.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.grdErrors.Location = new System.Drawing.Point(0, 167);
      this.grdErrors.MultiSelect = false;
      this.grdErrors.Name = "grdErrors";
      this.grdErrors.ReadOnly = true;
      this.grdErrors.RowHeadersVisible = false;
      this.grdErrors.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.grdErrors.Size = new System.Drawing.Size(709, 83);
      this.grdErrors.TabIndex = 1;
      this.grdErrors.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdErrors_CellDoubleClick);
      // 
      // Column1
      // 
      this.Column1.FillWeight = 1F;
      this.Column1.HeaderText = "";
      this.Column1.Name = "Column1";
      this.Column1.ReadOnly = true;
      // 
      // Column2
      // 
      this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.Column2.FillWeight = 13.61193F;
      this.Column2.HeaderText = "Line";
      this.Column2.Name = "Column2";
      this.Column2.ReadOnly = true;
      this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // Column4
      // 
      this.Column4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.Column4.FillWeight = 13.61193F;
      this.Column4.HeaderText = "Column";
      this.Column4.Name = "Column4";
      this.Column4.ReadOnly = true;
      this.Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // Column3
      // 
      this.Column3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.Column3.DefaultCellStyle = dataGridViewCellStyle1;
      this.Column3.FillWeight = 63.52234F;
      this.Column3.HeaderText = "Error";
      this.Column3.Name = "Column3";
      this.Column3.ReadOnly = true;
      this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // TextEditorControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Control;
      this.Controls.Add(this.rtfText);
      this.Controls.Add(this.grdErrors);
      this.Name = "TextEditorControl";
      this.Size = new System.Drawing.Size(709, 250);
      this.Load += new System.EventHandler(this.TextEditorControl_Load);
      ((System.ComponentModel.ISupportInitialize)(this.grdErrors)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private RicherTextBox rtfText;
    private DataGridView grdErrors;
    private DataGridViewImageColumn Column1;
    private DataGridViewTextBoxColumn Column2;
    private DataGridViewTextBoxColumn Column4;
    private DataGridViewTextBoxColumn Column3;
  }
}
