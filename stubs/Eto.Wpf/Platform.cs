// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): the platform registers the stand-in
// handlers of this assembly (the plain, WPF-free ones where there are such); the project's own handlers
// are added by its start.
namespace Eto.Wpf
{
    /// <summary>
    /// Registers one handler factory per interface for the platform with ID "Wpf", so Eto.Forms
    /// creates these handlers for the listed widgets; Eto.Wpf itself registers many more handler
    /// types, such as those for Drawable, GridView and WebView, which this class leaves
    /// unregistered.
    /// </summary>
    public class Platform : Eto.Platform
    {
        public override string ID => "Wpf";

        public override bool IsDesktop => true;

        public override bool IsWpf => true;

        public Platform()
        {
            Add<Eto.Forms.Application.IHandler>(() => new Forms.ApplicationHandler());
            Add<Eto.Forms.Keyboard.IHandler>(() => new Forms.KeyboardHandler());
            Add<Eto.Forms.Clipboard.IHandler>(() => new Forms.ClipboardHandler());
            Add<Eto.Forms.Form.IHandler>(() => new Forms.FormHandler());
            Add<Eto.Forms.Dialog.IHandler>(() => new Forms.PlainDialogHandler());
            Add<Eto.Forms.Panel.IHandler>(() => new Forms.PlainPanelHandler());
            Add<Eto.Forms.TableLayout.IHandler>(() => new Forms.PlainTableLayoutHandler());
            Add<Eto.Forms.PixelLayout.IHandler>(() => new Forms.PlainPixelLayoutHandler());
            Add<Eto.Forms.Scrollable.IHandler>(() => new Forms.Controls.ScrollableHandler());
            Add<Eto.Forms.TextBox.IHandler>(() => new Forms.PlainTextBoxHandler());
            Add<Eto.Forms.TextArea.IHandler>(() => new Forms.PlainTextAreaHandler());
            Add<Eto.Forms.CheckBox.IHandler>(() => new Forms.PlainCheckBoxHandler());
            Add<Eto.Forms.RadioButton.IHandler>(() => new Forms.PlainRadioButtonHandler());
            Add<Eto.Forms.FilePicker.IHandler>(() => new Forms.PlainFilePickerHandler());
            Add<Eto.Forms.DropDown.IHandler>(() => new Forms.PlainDropDownHandler());
            Add<Eto.Forms.PasswordBox.IHandler>(() => new Forms.Controls.PasswordBoxHandler());
            Add<Eto.Forms.Button.IHandler>(() => new Forms.PlainButtonHandler());
            Add<Eto.Forms.Label.IHandler>(() => new Forms.PlainLabelHandler());
            Add<Eto.Forms.LinkButton.IHandler>(() => new Forms.PlainLinkButtonHandler());
            Add<Eto.Forms.ImageView.IHandler>(() => new Forms.PlainImageViewHandler());
            Add<Eto.Forms.TreeGridView.IHandler>(() => new Forms.Controls.TreeGridViewHandler());
            Add<Eto.Forms.GridColumn.IHandler>(() => new Forms.Controls.GridColumnHandler());
            Add<Eto.Forms.CheckBoxCell.IHandler>(() => new Forms.Cells.CheckBoxCellHandler());
            Add<Eto.Forms.TextBoxCell.IHandler>(() => new Forms.Cells.TextBoxCellHandler());
            Add<Eto.Forms.MenuBar.IHandler>(() => new Forms.PlainMenuBarHandler());
            Add<Eto.Forms.ButtonMenuItem.IHandler>(() => new Forms.PlainButtonMenuItemHandler());
            Add<Eto.Forms.CheckMenuItem.IHandler>(() => new Forms.PlainCheckMenuItemHandler());
            Add<Eto.Forms.SeparatorMenuItem.IHandler>(() => new Forms.PlainSeparatorMenuItemHandler());
            Add<Eto.Forms.ContextMenu.IHandler>(() => new Forms.Menu.ContextMenuHandler());
            Add<Eto.Drawing.Bitmap.IHandler>(() => new Drawing.PlainBitmapHandler());
            Add<Eto.Drawing.IconFrame.IHandler>(() => new Drawing.PlainIconFrameHandler());
            Add<Eto.Drawing.Icon.IHandler>(() => new Drawing.PlainIconHandler());
            Add<Eto.Drawing.Font.IHandler>(() => new Drawing.FontHandler());
            Add<Eto.Forms.Screen.IScreensHandler>(() => new Forms.PlainScreensHandler());
        }
    }
}
