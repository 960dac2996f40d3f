using System.Drawing;

namespace Zenranix.Modeler.Utility.TextEditor
{
    /// <summary>
    /// One entry of the (WinForms) completion list: Text is what is inserted, Caption is what is
    /// shown and matched, TypeInfo is shown right-aligned, Image beside the caption.
    /// </summary>
    public class AutoCompleteViewModel
    {
        public AutoCompleteViewModel(string text) : this(text, text, null, string.Empty)
        {
        }

        public AutoCompleteViewModel(string text, string caption) : this(text, caption, null, string.Empty)
        {
        }

        public AutoCompleteViewModel(string text, Image image) : this(text, text, image)
        {
        }

        public AutoCompleteViewModel(string text, string caption, Image image) : this(text, caption, image, string.Empty)
        {
        }

        public AutoCompleteViewModel(string text, string caption, Image image, string typeInfo)
        {
            Text = text;
            Caption = caption;
            Image = image;
            TypeInfo = typeInfo;
        }

        public string Text { get; }
        public string Caption { get; }
        public string TypeInfo { get; }
        public Image Image { get; }

        public override string ToString()
        {
            return Text;
        }
    }
}
