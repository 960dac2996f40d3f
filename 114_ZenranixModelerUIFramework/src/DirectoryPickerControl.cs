/*
 * Windows Forms control for choosing a directory, either by typing into an autocompleting text box
 * or through a folder browser opened by the Browse button. SelectedDirectory holds the chosen
 * path, mirrors it into the text box and raises SelectionChanged on each assignment. Typing in the
 * text box feeds back into that same setter. ReadOnly only disables the button and leaves the text
 * box as it is.
 */
namespace Zenranix.Modeler.UIFramework
{
  using System;
  using System.ComponentModel;
  using System.IO;
  using System.Windows.Forms;

  public class DirectoryPickerControl : UserControl
  {
    private string selectedDirectory;
    private readonly string defaultDirectory;
    private readonly string description;
    private IContainer components;

    private TextBox txtSelection;
    private Button btnSelect;

    public event Action SelectionChanged;

    public DirectoryPickerControl(string description, string defaultDirectory)
    {
      this.description = description;
      this.defaultDirectory = defaultDirectory;
      InitializeComponent();
      // This runs before TextChanged is subscribed, so the initial empty value is not routed back
      // through txtSelection_TextChanged.
      SelectedDirectory = "";
      this.txtSelection.TextChanged += new System.EventHandler(this.txtSelection_TextChanged);
    }

    private void txtSelection_TextChanged(object sender, EventArgs e)
    {
      SelectedDirectory = txtSelection.Text;
    }

    public string SelectedDirectory
    {
      get {
        return this.selectedDirectory;
      }
      set {
        this.selectedDirectory = value;
        this.txtSelection.Text = value;
        if (this.SelectionChanged != null) this.SelectionChanged();
      }
    }

    /// <summary>
    /// Hides the base member with new; reading it reports whether the Browse button is disabled.
    /// </summary>
    public new bool ReadOnly
    {
      get {
        return !btnSelect.Enabled;
      }
      set {
        btnSelect.Enabled = !value;
      }
    }

    #region Event handlers
    private void btnSelect_Click(object sender, EventArgs e)
    {
      using (FolderBrowserDialog folderBrowser = new FolderBrowserDialog())
      {
        folderBrowser.Description = this.description;
        // The dialog opens on the current selection only when it is non-empty and exists on disk;
        // otherwise it falls back to the default directory given to the constructor.
        folderBrowser.SelectedPath = SelectedDirectory != "" && Directory.Exists(this.SelectedDirectory) ? this.SelectedDirectory : this.defaultDirectory;
        folderBrowser.ShowNewFolderButton = true;

        if (folderBrowser.ShowDialog() == DialogResult.OK)
        {
          SelectedDirectory = folderBrowser.SelectedPath;
          txtSelection.Text = SelectedDirectory;
        }
      }
    }
    #endregion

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
      this.txtSelection = new System.Windows.Forms.TextBox();
      this.btnSelect = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // txtSelection
      // 
      this.txtSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))); ;
      this.txtSelection.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
      this.txtSelection.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
      this.txtSelection.Location = new System.Drawing.Point(0, 0);
      this.txtSelection.Name = "txtSelection";
      this.txtSelection.Size = new System.Drawing.Size(294, 20);
      this.txtSelection.TabIndex = 0;
      // 
      // btnSelect
      // 
      this.btnSelect.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.btnSelect.Location = new System.Drawing.Point(300, 0);
      this.btnSelect.Name = "btnSelect";
      this.btnSelect.Size = new System.Drawing.Size(60, 20);
      this.btnSelect.TabIndex = 1;
      this.btnSelect.Text = "Browse...";
      this.btnSelect.UseVisualStyleBackColor = true;
      this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
      // 
      // DirectoryPickerControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.btnSelect);
      this.Controls.Add(this.txtSelection);
      this.Name = "DirectoryPickerControl";
      this.Size = new System.Drawing.Size(360, 20);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
