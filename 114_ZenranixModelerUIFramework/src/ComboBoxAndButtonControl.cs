/*
 * Windows Forms user control that pairs a combo box with a button and exposes both through
 * read-only properties, so callers can fill and wire them. The combo box is anchored left and
 * right so it stretches, while the button is anchored top-right and keeps its 60-pixel width at
 * the far edge.
 */
namespace Zenranix.Modeler.UIFramework
{
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;

  public class ComboBoxAndButtonControl : UserControl
  {
    private IContainer components;


    private ComboBox comboBox;
    private Button button;

    public ComboBoxAndButtonControl()
    {
      InitializeComponent();
    }

    public ComboBox ComboBox
    {
      get
      {
        return this.comboBox;
      }
    }

    public Button Button
    {
      get
      {
        return this.button;
      }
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
      this.comboBox = new System.Windows.Forms.ComboBox();
      this.button = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // comboBox
      // 
      this.comboBox.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
      this.comboBox.FormattingEnabled = true;
      this.comboBox.Location = new System.Drawing.Point(0, 0);
      this.comboBox.Name = "comboBox";
      this.comboBox.Size = new System.Drawing.Size(334, 21);
      this.comboBox.TabIndex = 0;
      // 
      // button
      // 
      this.button.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
      this.button.Location = new System.Drawing.Point(340, 0);
      this.button.Name = "button";
      this.button.Size = new System.Drawing.Size(60, 20);
      this.button.TabIndex = 1;
      this.button.Text = "button1";
      this.button.UseVisualStyleBackColor = true;
      // 
      // ComboBoxAndButtonControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.button);
      this.Controls.Add(this.comboBox);
      this.Name = "ComboBoxAndButtonControl";
      this.Size = new System.Drawing.Size(400, 21);
      this.ResumeLayout(false);
    }
  }
}
