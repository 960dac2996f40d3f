// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): plain handlers of the choosing controls, a radio button and a
// file picker, with no WPF type in them (so that they are made under Mono too), which the stand-in platform gives for these
// widgets: they keep the values set on them and draw nothing (the picker opens no file dialog).
namespace Eto.Wpf.Forms
{
    /// <summary>Keeps its state; a button made with a controller joins the controller's group, where checking one unchecks
    /// the others. A new state raises CheckedChanged, as a click does (on the button unchecked too).</summary>
    public class PlainRadioButtonHandler : PlainControlHandler<Eto.Forms.RadioButton, Eto.Forms.RadioButton.ICallback>, Eto.Forms.RadioButton.IHandler
    {
        private global::System.Collections.Generic.List<PlainRadioButtonHandler> group;
        private global::System.Boolean isChecked;

        public virtual void Create(global::Eto.Forms.RadioButton @controller)
        {
            group = (controller?.Handler as PlainRadioButtonHandler)?.group ?? new global::System.Collections.Generic.List<PlainRadioButtonHandler>();
            group.Add(this);
        }

        public virtual global::System.Boolean Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                if (value)
                    foreach (var other in group)
                        if (other != this)
                            other.Checked = false;
                Callback.OnCheckedChanged(Widget, global::System.EventArgs.Empty);
            }
        }
        public virtual global::System.String Text { get; set; }
        public virtual global::Eto.Drawing.Color TextColor { get; set; }
        public virtual global::Eto.Drawing.Font Font { get; set; }
        public virtual global::System.Boolean UseMnemonic { get; set; }
        public virtual global::System.Boolean AlwaysShowMnemonic { get; set; }
    }

    /// <summary>Keeps its path and title (its filters stay in the widget's own collection); a new path raises FilePathChanged,
    /// as choosing a file does.</summary>
    public class PlainFilePickerHandler : PlainControlHandler<Eto.Forms.FilePicker, Eto.Forms.FilePicker.ICallback>, Eto.Forms.FilePicker.IHandler
    {
        private global::System.String filePath;

        public virtual global::System.String FilePath
        {
            get => filePath;
            set
            {
                if (filePath == value)
                    return;
                filePath = value;
                Callback.OnFilePathChanged(Widget, global::System.EventArgs.Empty);
            }
        }
        public virtual global::Eto.FileAction FileAction { get; set; }
        public virtual global::System.Int32 CurrentFilterIndex { get; set; }
        public virtual global::System.String Title { get; set; }
        public virtual void ClearFilters() { }
        public virtual void InsertFilter(global::System.Int32 @index, global::Eto.Forms.FileFilter @filter) { }
        public virtual void RemoveFilter(global::System.Int32 @index) { }
    }
}
