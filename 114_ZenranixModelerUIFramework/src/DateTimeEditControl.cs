/*
 * Windows Forms control that edits one DateTime with two pickers, one for the date and one for the
 * time with up-down arrows. The Value setter pushes a value into both pickers without triggering
 * their handlers. A user change in either picker rebuilds the value from both and raises
 * ValueChanged.
 */
namespace Zenranix.Modeler.UIFramework
{
  using System;
  using System.ComponentModel;
  using System.Windows.Forms;

  public class DateTimeEditControl : UserControl
  {
    private DateTime value;
    private IContainer components;

    private DateTimePicker datePicker;
    private DateTimePicker timePicker;

    public DateTimeEditControl()
    {
      this.InitializeComponent();
      this.value = DateTime.Now;
    }

    public DateTime Value
    {
      get { return this.value; }
      set {
        // Both pickers are detached while being written so the handler does not rebuild the value
        // halfway through; ValueChanged is raised once at the end instead.
        this.value = value;

        datePicker.ValueChanged -= dateTimePicker_ValueChanged;
        timePicker.ValueChanged -= dateTimePicker_ValueChanged;

        datePicker.Value = value;
        timePicker.Value = value;

        datePicker.ValueChanged += dateTimePicker_ValueChanged;
        timePicker.ValueChanged += dateTimePicker_ValueChanged;

        if (this.ValueChanged != null) this.ValueChanged(this, EventArgs.Empty);
      }
    }

    public event EventHandler ValueChanged;

    #region Event handlers

    /// <summary>
    /// Takes year, month and day from datePicker and hour, minute and second from timePicker, so
    /// any fraction of a second is dropped; a time picker at 14:30:05.7 yields 14:30:05 on the
    /// picked day.
    /// </summary>
    private void dateTimePicker_ValueChanged(object sender, EventArgs e)
    {
      this.value = new DateTime(datePicker.Value.Year, datePicker.Value.Month, datePicker.Value.Day,
                                 timePicker.Value.Hour, timePicker.Value.Minute, timePicker.Value.Second);
      if (this.ValueChanged != null) this.ValueChanged(this, EventArgs.Empty);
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
      this.datePicker = new System.Windows.Forms.DateTimePicker();
      this.timePicker = new System.Windows.Forms.DateTimePicker();
      this.SuspendLayout();
      // 
      // datePicker
      // 
      this.datePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
      this.datePicker.Location = new System.Drawing.Point(0, 0);
      this.datePicker.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
      this.datePicker.Name = "datePicker";
      this.datePicker.Size = new System.Drawing.Size(100, 20);
      this.datePicker.TabIndex = 0;
      this.datePicker.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
      // 
      // timePicker
      // 
      this.timePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
      this.timePicker.Location = new System.Drawing.Point(106, 0);
      this.timePicker.Name = "timePicker";
      this.timePicker.ShowUpDown = true;
      this.timePicker.Size = new System.Drawing.Size(100, 20);
      this.timePicker.TabIndex = 1;
      this.timePicker.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
      // 
      // DateTimeEditControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.timePicker);
      this.Controls.Add(this.datePicker);
      this.Name = "DateTimeEditControl";
      this.Size = new System.Drawing.Size(206, 20);
      this.ResumeLayout(false);

    }

    #endregion
  }
}
