/*
 * Registers a WPF text box handler that puts the THIN_SPACE character in front of any placeholder
 * text before storing it through the base handler.
 */
using Eto.Wpf.Forms.Controls;
using Zenranix.Modeler.UIFramework.Windows;
using Zenranix.Modeler.Utility.Gui;

using TextBox = Eto.Forms.TextBox;

namespace Zenranix.Modeler.UIFramework.Windows
{
    [PlatformHandler(typeof(TextBox.IHandler))]
    public class WatermarkTextBoxHandler : TextBoxHandler
    {
        private const string THIN_SPACE = "\u200A";

        public new string PlaceholderText
        {
            get => base.PlaceholderText;
            // Null clears the placeholder without adding the prefix; the getter returns the stored
            // value, so a set "Name" reads back with THIN_SPACE in front.
            set => base.PlaceholderText = (value != null) ? THIN_SPACE + value : null;
        }
    }
}
