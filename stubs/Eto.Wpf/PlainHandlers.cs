// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): plain handlers with no WPF type in them (so that
// they are made under Mono too), which the stand-in platform gives for these widgets: they keep the values set
// on them and draw nothing. A dialog's ShowModal waits, as a modal loop does, until the dialog is closed.
namespace Eto.Wpf.Forms
{
    public abstract class PlainControlHandler<TWidget, TCallback> : Eto.WidgetHandler<object, TWidget, TCallback>, Eto.Forms.Control.IHandler where TWidget : Eto.Forms.Control where TCallback : Eto.Forms.Control.ICallback
    {
        public virtual global::System.Boolean Enabled { get; set; } = true;
        public virtual global::System.Boolean Visible { get; set; } = true;
        public virtual global::Eto.Drawing.Color BackgroundColor { get; set; }
        public virtual global::Eto.Drawing.Size Size { get; set; }
        public virtual global::System.Int32 Width { get; set; }
        public virtual global::System.Int32 Height { get; set; }
        public virtual global::System.Boolean HasFocus { get; set; }
        public virtual global::System.Collections.Generic.IEnumerable<global::System.String> SupportedPlatformCommands { get; set; }
        public virtual global::Eto.Drawing.Point Location { get; set; }
        public virtual global::System.String ToolTip { get; set; }
        public virtual global::Eto.Forms.Cursor Cursor { get; set; }
        public virtual global::System.Int32 TabIndex { get; set; }
        public virtual global::System.Boolean TabStop { get; set; }
        public virtual global::System.Collections.Generic.IEnumerable<global::Eto.Forms.Control> VisualControls { get; set; }
        public virtual global::System.Boolean AllowDrop { get; set; }
        public virtual global::System.Boolean IsMouseCaptured { get; set; }
        public virtual void Invalidate(global::System.Boolean @invalidateChildren) { }
        public virtual void Invalidate(global::Eto.Drawing.Rectangle @rect, global::System.Boolean @invalidateChildren) { }
        public virtual void SuspendLayout() { }
        public virtual void ResumeLayout() { }
        /// <summary>
        /// Focus does nothing here, so HasFocus keeps whatever value was last set on it. In
        /// Eto.Wpf, Focus moves keyboard focus to the control.
        /// </summary>
        public virtual void Focus() { }
        public virtual void OnPreLoad(global::System.EventArgs @e) { }
        public virtual void OnLoad(global::System.EventArgs @e) { }
        public virtual void OnLoadComplete(global::System.EventArgs @e) { }
        public virtual void OnUnLoad(global::System.EventArgs @e) { }
        public virtual void SetParent(global::Eto.Forms.Container @oldParent, global::Eto.Forms.Container @newParent) { }
        public virtual void MapPlatformCommand(global::System.String @systemCommand, global::Eto.Forms.Command @command) { }
        /// <summary>
        /// PointFromScreen and PointToScreen return (0,0) for any point in this stub, unlike
        /// Eto.Wpf, which maps the point between screen and control coordinates.
        /// </summary>
        public virtual global::Eto.Drawing.PointF PointFromScreen(global::Eto.Drawing.PointF @point) { return default; }
        public virtual global::Eto.Drawing.PointF PointToScreen(global::Eto.Drawing.PointF @point) { return default; }
        public virtual void DoDragDrop(global::Eto.Forms.DataObject @data, global::Eto.Forms.DragEffects @allowedEffects, global::Eto.Drawing.Image @image, global::Eto.Drawing.PointF @cursorOffset) { }
        /// <summary>
        /// GetNativeParentWindow gives null in this stub, unlike Eto.Wpf, which gives the window
        /// that holds the control.
        /// </summary>
        public virtual global::Eto.Forms.Window GetNativeParentWindow() { return default; }
        /// <summary>
        /// GetPreferredSize gives an empty size whatever the content or available size, so layout
        /// code reading it sees 0 by 0. Eto.Wpf measures the control instead.
        /// </summary>
        public virtual global::Eto.Drawing.SizeF GetPreferredSize(global::Eto.Drawing.SizeF @availableSize) { return default; }
        public virtual void UpdateLayout() { }
        /// <summary>
        /// CaptureMouse returns false and leaves IsMouseCaptured unchanged in this stub. Eto.Wpf
        /// asks WPF to capture the mouse and returns whether it did.
        /// </summary>
        public virtual global::System.Boolean CaptureMouse() { return default; }
        public virtual void ReleaseMouseCapture() { }
        public virtual void AddGesture(global::Eto.Forms.Gesture @item) { }
        public virtual void ClearGestures() { }
        public virtual void RemoveGesture(global::Eto.Forms.Gesture @item) { }
        public virtual global::Eto.Forms.ContextMenu ContextMenu { get; set; }
    }

    public class PlainPanelHandler : PlainControlHandler<Eto.Forms.Panel, Eto.Forms.Panel.ICallback>, Eto.Forms.Panel.IHandler
    {
        public virtual global::Eto.Forms.Control Content { get; set; }
        public virtual global::Eto.Drawing.Padding Padding { get; set; }
        public virtual global::Eto.Drawing.Size MinimumSize { get; set; }
        public virtual global::Eto.Drawing.Size ClientSize { get; set; }
        public virtual global::System.Boolean RecurseToChildren { get; set; }
    }

    public class PlainTableLayoutHandler : PlainControlHandler<Eto.Forms.TableLayout, Eto.Forms.TableLayout.ICallback>, Eto.Forms.TableLayout.IHandler
    {
        public virtual global::Eto.Drawing.Size Spacing { get; set; }
        public virtual global::Eto.Drawing.Padding Padding { get; set; }
        public virtual void CreateControl(global::System.Int32 @columns, global::System.Int32 @rows) { }
        /// <summary>
        /// GetColumnScale and GetRowScale return false in every case, and SetColumnScale and
        /// SetRowScale keep nothing. Eto.Wpf returns the scale last set for that column or row.
        /// </summary>
        public virtual global::System.Boolean GetColumnScale(global::System.Int32 @column) { return default; }
        public virtual void SetColumnScale(global::System.Int32 @column, global::System.Boolean @scale) { }
        public virtual global::System.Boolean GetRowScale(global::System.Int32 @row) { return default; }
        public virtual void SetRowScale(global::System.Int32 @row, global::System.Boolean @scale) { }
        public virtual global::Eto.Drawing.Size ClientSize { get; set; }
        public virtual global::System.Boolean RecurseToChildren { get; set; }
        public virtual void Update() { }
        public virtual void Add(global::Eto.Forms.Control @control, global::System.Int32 @x, global::System.Int32 @y) { }
        public virtual void Move(global::Eto.Forms.Control @control, global::System.Int32 @x, global::System.Int32 @y) { }
        public virtual void Remove(global::Eto.Forms.Control @control) { }
    }

    public class PlainPixelLayoutHandler : PlainControlHandler<Eto.Forms.PixelLayout, Eto.Forms.Control.ICallback>, Eto.Forms.PixelLayout.IHandler
    {
        public virtual global::Eto.Drawing.Size ClientSize { get; set; }
        public virtual global::System.Boolean RecurseToChildren { get; set; }
        public virtual void Update() { }
        public virtual void Add(global::Eto.Forms.Control @control, global::System.Int32 @x, global::System.Int32 @y) { }
        public virtual void Move(global::Eto.Forms.Control @control, global::System.Int32 @x, global::System.Int32 @y) { }
        public virtual void Remove(global::Eto.Forms.Control @control) { }
    }

    public class PlainLabelHandler : PlainControlHandler<Eto.Forms.Label, Eto.Forms.Label.ICallback>, Eto.Forms.Label.IHandler
    {
        public virtual global::Eto.Forms.TextAlignment TextAlignment { get; set; }
        public virtual global::Eto.Forms.VerticalAlignment VerticalAlignment { get; set; }
        public virtual global::Eto.Forms.WrapMode Wrap { get; set; }
        public virtual global::Eto.Forms.TextTrimming Trimming { get; set; }
        public virtual global::System.String Text { get; set; }
        public virtual global::Eto.Drawing.Color TextColor { get; set; }
        public virtual global::Eto.Drawing.Font Font { get; set; }
        public virtual global::System.Boolean UseMnemonic { get; set; }
        public virtual global::System.Boolean AlwaysShowMnemonic { get; set; }
    }

    public class PlainButtonHandler : PlainControlHandler<Eto.Forms.Button, Eto.Forms.Button.ICallback>, Eto.Forms.Button.IHandler
    {
        public virtual global::Eto.Drawing.Image Image { get; set; }
        public virtual global::Eto.Forms.ButtonImagePosition ImagePosition { get; set; }
        public virtual global::System.Boolean ImageNextToText { get; set; }
        public virtual global::Eto.Drawing.Size MinimumSize { get; set; }
        public virtual global::System.String Text { get; set; }
        public virtual global::Eto.Drawing.Color TextColor { get; set; }
        public virtual global::Eto.Drawing.Font Font { get; set; }
        public virtual global::System.Boolean UseMnemonic { get; set; }
        public virtual global::System.Boolean AlwaysShowMnemonic { get; set; }
    }

    /// <summary>Keeps its text; a new text raises TextChanged, as typing does.</summary>
    public abstract class PlainTextControlHandler<TWidget, TCallback> : PlainControlHandler<TWidget, TCallback> where TWidget : Eto.Forms.TextControl where TCallback : Eto.Forms.TextControl.ICallback
    {
        private global::System.String text = "";

        public virtual global::System.String Text
        {
            get => text;
            set
            {
                if (text == (value ?? ""))
                    return;
                text = value ?? "";
                Callback.OnTextChanged(Widget, global::System.EventArgs.Empty);
            }
        }
    }

    public class PlainTextBoxHandler : PlainTextControlHandler<Eto.Forms.TextBox, Eto.Forms.TextBox.ICallback>, Eto.Forms.TextBox.IHandler
    {
        public virtual void SelectAll() { }
        /// <summary>
        /// GetCharacterIndex returns 0 for every location, unlike Eto.Wpf, which finds the
        /// character under the point.
        /// </summary>
        public virtual global::System.Int32 GetCharacterIndex(global::Eto.Drawing.PointF @location) { return default; }
        public virtual global::System.Boolean ReadOnly { get; set; }
        public virtual global::System.Int32 MaxLength { get; set; }
        public virtual global::System.String PlaceholderText { get; set; }
        public virtual global::System.Int32 CaretIndex { get; set; }
        public virtual global::Eto.Forms.Range<global::System.Int32> Selection { get; set; }
        public virtual global::System.Boolean ShowBorder { get; set; }
        public virtual global::Eto.Forms.TextAlignment TextAlignment { get; set; }
        public virtual global::Eto.Forms.AutoSelectMode AutoSelectMode { get; set; }
        public virtual global::System.Boolean AlwaysShowSelection { get; set; }
        public virtual global::Eto.Drawing.Color TextColor { get; set; }
        public virtual global::Eto.Drawing.Font Font { get; set; }
    }

    public class PlainLinkButtonHandler : PlainControlHandler<Eto.Forms.LinkButton, Eto.Forms.LinkButton.ICallback>, Eto.Forms.LinkButton.IHandler
    {
        public virtual global::Eto.Forms.WrapMode Wrap { get; set; }
        public virtual global::Eto.Forms.TextTrimming Trimming { get; set; }
        public virtual global::System.String Text { get; set; }
        public virtual global::Eto.Drawing.Color TextColor { get; set; }
        public virtual global::Eto.Drawing.Color DisabledTextColor { get; set; }
        public virtual global::Eto.Drawing.Font Font { get; set; }
    }

    public class PlainImageViewHandler : PlainControlHandler<Eto.Forms.ImageView, Eto.Forms.ImageView.ICallback>, Eto.Forms.ImageView.IHandler
    {
        public virtual global::Eto.Drawing.Image Image { get; set; }
    }

    public class PlainTextAreaHandler : PlainTextControlHandler<Eto.Forms.TextArea, Eto.Forms.TextArea.ICallback>, Eto.Forms.TextArea.IHandler
    {
        public virtual void SelectAll() { }
        /// <summary>
        /// Append goes through the Text setter, so it raises TextChanged as Eto.Wpf does; appending
        /// an empty string leaves the text equal and raises nothing. Unlike Eto.Wpf, scrollToCursor
        /// is ignored and nothing scrolls.
        /// </summary>
        public virtual void Append(global::System.String @text, global::System.Boolean @scrollToCursor) { Text += @text; }
        public virtual void ScrollTo(global::Eto.Forms.Range<global::System.Int32> @range) { }
        public virtual void ScrollToEnd() { }
        public virtual void ScrollToStart() { }
        public virtual global::System.Int32 TextLength => Text.Length;
        public virtual global::Eto.Forms.BorderType Border { get; set; }
        public virtual global::System.Boolean ReadOnly { get; set; }
        public virtual global::System.Boolean Wrap { get; set; }
        /// <summary>
        /// SelectedText only stores the value and leaves Text unchanged, unlike Eto.Wpf, where
        /// setting it replaces the selected text.
        /// </summary>
        public virtual global::System.String SelectedText { get; set; }
        public virtual global::Eto.Forms.Range<global::System.Int32> Selection { get; set; }
        public virtual global::System.Int32 CaretIndex { get; set; }
        public virtual global::System.Boolean AcceptsTab { get; set; }
        public virtual global::System.Boolean AcceptsReturn { get; set; }
        public virtual global::Eto.Forms.TextReplacements TextReplacements { get; set; }
        public virtual global::Eto.Forms.TextReplacements SupportedTextReplacements { get; set; }
        public virtual global::Eto.Forms.TextAlignment TextAlignment { get; set; }
        public virtual global::Eto.Forms.VerticalAlignment VerticalAlignment { get; set; }
        public virtual global::System.Boolean SpellCheck { get; set; }
        public virtual global::System.Boolean SpellCheckIsSupported { get; set; }
        public virtual global::Eto.Drawing.Color TextColor { get; set; }
        public virtual global::Eto.Drawing.Font Font { get; set; }
    }

    /// <summary>Keeps its state; a new state raises CheckedChanged, as a click does.</summary>
    public class PlainCheckBoxHandler : PlainControlHandler<Eto.Forms.CheckBox, Eto.Forms.CheckBox.ICallback>, Eto.Forms.CheckBox.IHandler
    {
        private global::System.Boolean? isChecked = false;

        public virtual global::System.Boolean? Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                Callback.OnCheckedChanged(Widget, global::System.EventArgs.Empty);
            }
        }
        public virtual global::System.Boolean ThreeState { get; set; }
        public virtual global::System.String Text { get; set; }
        public virtual global::Eto.Drawing.Color TextColor { get; set; }
        public virtual global::Eto.Drawing.Font Font { get; set; }
        public virtual global::System.Boolean UseMnemonic { get; set; }
        public virtual global::System.Boolean AlwaysShowMnemonic { get; set; }
    }

    /// <summary>Keeps its items and the selected index; a new index raises SelectedIndexChanged, as a choice does.</summary>
    public class PlainDropDownHandler : PlainControlHandler<Eto.Forms.DropDown, Eto.Forms.DropDown.ICallback>, Eto.Forms.DropDown.IHandler
    {
        private global::System.Collections.Generic.IEnumerable<global::System.Object> dataStore;
        private global::System.Int32 selectedIndex = -1;

        public virtual global::System.Collections.Generic.IEnumerable<global::System.Object> DataStore
        {
            get => dataStore;
            set
            {
                dataStore = value;
                SelectedIndex = -1;
            }
        }
        public virtual global::System.Int32 SelectedIndex
        {
            get => selectedIndex;
            set
            {
                if (selectedIndex == value)
                    return;
                selectedIndex = value;
                Callback.OnSelectedIndexChanged(Widget, global::System.EventArgs.Empty);
            }
        }
        public virtual global::System.Boolean ShowBorder { get; set; }
        public virtual global::Eto.Drawing.Color TextColor { get; set; }
        public virtual global::Eto.Drawing.Font Font { get; set; }
        public virtual global::Eto.Forms.IIndirectBinding<global::System.String> ItemTextBinding { get; set; }
        public virtual global::Eto.Forms.IIndirectBinding<global::System.String> ItemKeyBinding { get; set; }
    }

    /// <summary>A menu item that keeps what is set on it.</summary>
    public abstract class PlainMenuItemHandler<TWidget, TCallback> : Eto.WidgetHandler<object, TWidget, TCallback>, Eto.Forms.MenuItem.IHandler where TWidget : Eto.Forms.MenuItem where TCallback : Eto.Forms.MenuItem.ICallback
    {
        public virtual global::Eto.Forms.Keys Shortcut { get; set; }
        public virtual global::System.String Text { get; set; }
        public virtual global::System.String ToolTip { get; set; }
        public virtual global::System.Boolean Enabled { get; set; } = true;
        public virtual global::System.Boolean Visible { get; set; } = true;
        public virtual void CreateFromCommand(global::Eto.Forms.Command @command) { }
    }

    public class PlainButtonMenuItemHandler : PlainMenuItemHandler<Eto.Forms.ButtonMenuItem, Eto.Forms.ButtonMenuItem.ICallback>, Eto.Forms.ButtonMenuItem.IHandler
    {
        public virtual global::Eto.Drawing.Image Image { get; set; }
        public virtual void AddMenu(global::System.Int32 @index, global::Eto.Forms.MenuItem @item) { }
        public virtual void RemoveMenu(global::Eto.Forms.MenuItem @item) { }
        public virtual void Clear() { }
    }

    public class PlainCheckMenuItemHandler : PlainMenuItemHandler<Eto.Forms.CheckMenuItem, Eto.Forms.CheckMenuItem.ICallback>, Eto.Forms.CheckMenuItem.IHandler
    {
        public virtual global::System.Boolean Checked { get; set; }
    }

    public class PlainSeparatorMenuItemHandler : PlainMenuItemHandler<Eto.Forms.SeparatorMenuItem, Eto.Forms.MenuItem.ICallback>, Eto.Forms.SeparatorMenuItem.IHandler
    {
    }

    /// <summary>A menu bar that keeps its items in the widget's own collection (it shows none).</summary>
    public class PlainMenuBarHandler : Eto.WidgetHandler<object, Eto.Forms.MenuBar, Eto.Forms.MenuBar.ICallback>, Eto.Forms.MenuBar.IHandler
    {
        public virtual global::Eto.Forms.ButtonMenuItem ApplicationMenu { get; set; }
        public virtual global::Eto.Forms.ButtonMenuItem HelpMenu { get; set; }
        public virtual void SetQuitItem(global::Eto.Forms.MenuItem @item) { }
        public virtual void SetAboutItem(global::Eto.Forms.MenuItem @item) { }
        public virtual void CreateSystemMenu() { }
        public virtual void CreateLegacySystemMenu() { }
        public virtual global::System.Collections.Generic.IEnumerable<global::Eto.Forms.Command> GetSystemCommands() { return new global::Eto.Forms.Command[0]; }
        public virtual void AddMenu(global::System.Int32 @index, global::Eto.Forms.MenuItem @item) { }
        public virtual void RemoveMenu(global::Eto.Forms.MenuItem @item) { }
        public virtual void Clear() { }
    }

    public class PlainDialogHandler : PlainControlHandler<Eto.Forms.Dialog, Eto.Forms.Dialog.ICallback>, Eto.Forms.Dialog.IHandler
    {
        private readonly global::System.Threading.ManualResetEventSlim closed = new global::System.Threading.ManualResetEventSlim(false);

        /// <summary>Shows the dialog and returns once it is closed (by a button, or from another thread); a dialog closed
        /// before or while it opens does not wait.</summary>
        public virtual void ShowModal()
        {
            // A dialog closed before it is shown (its work ended first) ends its showing at once; Eto's Dialog.ShowModal lists it
            // among the application's windows only now, after its Closed, so it is raised once more to take it out of that list.
            var closedBefore = closed.IsSet;
            Callback.OnShown(Widget, global::System.EventArgs.Empty);
            // As a modal loop does, the wait runs what is posted to this thread's message queue: once a WinForms
            // dialog has run here, that is where a BackgroundWorker's completion (which closes a progress dialog) goes.
            if (global::System.Threading.SynchronizationContext.Current is global::System.Windows.Forms.WindowsFormsSynchronizationContext)
                while (!closed.Wait(10))
                    global::System.Windows.Forms.Application.DoEvents();
            else
                closed.Wait();
            // The next showing waits for its own close.
            closed.Reset();
            if (closedBefore)
                Callback.OnClosed(Widget, global::System.EventArgs.Empty);
        }

        public virtual global::System.Threading.Tasks.Task ShowModalAsync()
        {
            return global::System.Threading.Tasks.Task.Run(ShowModal);
        }

        /// <summary>Closes the dialog unless a Closing handler cancels it; the modal loop then ends.</summary>
        public virtual void Close()
        {
            var closing = new global::System.ComponentModel.CancelEventArgs();
            Callback.OnClosing(Widget, closing);
            if (closing.Cancel)
                return;
            // Closed is raised before the modal loop ends, so the dialog is not yet disposed by the one who showed it.
            Callback.OnClosed(Widget, global::System.EventArgs.Empty);
            closed.Set();
        }

        public virtual global::Eto.Forms.Control Content { get; set; }
        public virtual global::Eto.Drawing.Padding Padding { get; set; }
        public virtual global::Eto.Drawing.Size MinimumSize { get; set; }
        public virtual global::Eto.Drawing.Size ClientSize { get; set; }
        public virtual global::System.Boolean RecurseToChildren { get; set; }
        public virtual global::Eto.Forms.DialogDisplayMode DisplayMode { get; set; }
        public virtual global::Eto.Forms.Button DefaultButton { get; set; }
        public virtual global::Eto.Forms.Button AbortButton { get; set; }
        public virtual void InsertDialogButton(global::System.Boolean @positive, global::System.Int32 @index, global::Eto.Forms.Button @item) { }
        public virtual void RemoveDialogButton(global::System.Boolean @positive, global::System.Int32 @index, global::Eto.Forms.Button @item) { }
        public virtual global::Eto.Forms.ToolBar ToolBar { get; set; }
        public virtual global::Eto.Drawing.Rectangle Bounds { get; set; }
        public virtual global::System.Double Opacity { get; set; }
        public virtual global::System.String Title { get; set; }
        public virtual global::Eto.Forms.Screen Screen { get; set; }
        public virtual global::Eto.Forms.MenuBar Menu { get; set; }
        public virtual global::Eto.Drawing.Icon Icon { get; set; }
        public virtual global::System.Boolean Resizable { get; set; }
        public virtual global::System.Boolean Maximizable { get; set; }
        public virtual global::System.Boolean Minimizable { get; set; }
        public virtual global::System.Boolean Closeable { get; set; }
        public virtual global::System.Boolean ShowInTaskbar { get; set; }
        public virtual global::System.Boolean Topmost { get; set; }
        public virtual global::Eto.Forms.WindowState WindowState { get; set; }
        public virtual global::Eto.Drawing.Rectangle RestoreBounds { get; set; }
        public virtual global::Eto.Forms.WindowStyle WindowStyle { get; set; }
        public virtual global::System.Single LogicalPixelSize { get; set; }
        public virtual global::System.Boolean MovableByWindowBackground { get; set; }
        public virtual global::System.Boolean AutoSize { get; set; }
        public virtual void BringToFront() { }
        public virtual void SendToBack() { }
        public virtual void SetOwner(global::Eto.Forms.Window @owner) { }
    }
}

// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a plain bitmap handler with no WPF type in it;
// it keeps the encoded bytes it was made from (their size read from a PNG header) and writes them back
// when saved: it decodes and draws nothing.
namespace Eto.Wpf.Drawing
{
    public class PlainBitmapHandler : Eto.WidgetHandler<byte[], Eto.Drawing.Bitmap>, Eto.Drawing.Bitmap.IHandler
    {
        public virtual void Create(global::System.String @fileName) { Create(global::System.IO.File.ReadAllBytes(fileName)); }
        public virtual void Create(global::System.IO.Stream @stream)
        {
            var bytes = new global::System.IO.MemoryStream();
            stream.CopyTo(bytes);
            Create(bytes.ToArray());
        }
        /// <summary>
        /// A bitmap made from a size alone keeps no bytes, so Save writes nothing. Eto.Wpf creates
        /// a blank bitmap of that size and encodes it when saved.
        /// </summary>
        public virtual void Create(global::System.Int32 @width, global::System.Int32 @height, global::Eto.Drawing.PixelFormat @pixelFormat) { Size = new global::Eto.Drawing.Size(width, height); }
        public virtual void Create(global::System.Int32 @width, global::System.Int32 @height, global::Eto.Drawing.Graphics @graphics) { Size = new global::Eto.Drawing.Size(width, height); }
        public virtual void Create(global::Eto.Drawing.Image @image, global::System.Int32 @width, global::System.Int32 @height, global::Eto.Drawing.ImageInterpolation @interpolation)
        {
            // The resized copy shares the source's bytes unchanged (null if the source is not a
            // plain bitmap), and only Size takes the new width and height. Eto.Wpf scales the
            // pixels.
            Control = (image.Handler as PlainBitmapHandler)?.Control;
            Size = new global::Eto.Drawing.Size(width, height);
        }
        /// <summary>
        /// Save writes the bytes as they were read, whatever format is asked for, unlike Eto.Wpf,
        /// which encodes the image in the given format.
        /// </summary>
        public virtual void Save(global::System.IO.Stream @stream, global::Eto.Drawing.ImageFormat @format)
        {
            if (Control != null)
                stream.Write(Control, 0, Control.Length);
        }
        public virtual void Save(global::System.String @fileName, global::Eto.Drawing.ImageFormat @format) { global::System.IO.File.WriteAllBytes(fileName, Control ?? new byte[0]); }
        /// <summary>
        /// Clone ignores the rectangle and gives a bitmap of all the kept bytes, whereas Eto.Wpf
        /// crops to the rectangle. With no bytes, it gives an empty bitmap of the same size.
        /// </summary>
        public virtual global::Eto.Drawing.Bitmap Clone(global::System.Nullable<global::Eto.Drawing.Rectangle> @rectangle) { return Control == null ? new global::Eto.Drawing.Bitmap(Size.Width, Size.Height, global::Eto.Drawing.PixelFormat.Format32bppRgba) : new global::Eto.Drawing.Bitmap(Control); }
        /// <summary>
        /// GetPixel returns the default, all-zero color, and Lock returns null, unlike Eto.Wpf,
        /// which reads the real pixels.
        /// </summary>
        public virtual global::Eto.Drawing.Color GetPixel(global::System.Int32 @x, global::System.Int32 @y) { return default; }
        public virtual global::Eto.Drawing.BitmapData Lock() { return default; }
        public virtual void Unlock(global::Eto.Drawing.BitmapData @bitmapData) { }
        public virtual global::Eto.Drawing.Size Size { get; set; }

        private void Create(byte[] bytes)
        {
            // Bytes that are not a PNG leave Size as it was, which is 0 by 0 on a new handler.
            // Eto.Wpf decodes any supported format to find the size.
            Control = bytes;
            // A PNG's width and height stand big-endian at bytes 16 and 20 (after its signature and the IHDR header).
            if (bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
                Size = new global::Eto.Drawing.Size(ReadBigEndian(bytes, 16), ReadBigEndian(bytes, 20));
        }

        private static int ReadBigEndian(byte[] bytes, int offset)
        {
            return (bytes[offset] << 24) | (bytes[offset + 1] << 16) | (bytes[offset + 2] << 8) | bytes[offset + 3];
        }
    }

    /// <summary>An icon's frame: its bitmap (a plain one, of the bytes it is read from), read when it is first asked for.</summary>
    public class PlainIconFrameHandler : Eto.Drawing.IconFrame.IHandler
    {
        public virtual global::System.Object Create(global::Eto.Drawing.IconFrame @frame, global::System.IO.Stream @stream) { return new global::Eto.Drawing.Bitmap(stream); }
        public virtual global::System.Object Create(global::Eto.Drawing.IconFrame @frame, global::System.Func<global::System.IO.Stream> @load) { return new global::System.Lazy<global::Eto.Drawing.Bitmap>(() => new global::Eto.Drawing.Bitmap(load())); }
        public virtual global::System.Object Create(global::Eto.Drawing.IconFrame @frame, global::Eto.Drawing.Bitmap @bitmap) { return bitmap; }
        public virtual global::Eto.Drawing.Bitmap GetBitmap(global::Eto.Drawing.IconFrame @frame) { return frame.ControlObject as global::Eto.Drawing.Bitmap ?? ((global::System.Lazy<global::Eto.Drawing.Bitmap>)frame.ControlObject).Value; }
        public virtual global::Eto.Drawing.Size GetPixelSize(global::Eto.Drawing.IconFrame @frame) { return GetBitmap(frame).Size; }
    }

    /// <summary>An icon that keeps its frames (one plain bitmap frame when made from a stream or file).</summary>
    public class PlainIconHandler : Eto.WidgetHandler<global::System.Collections.Generic.List<global::Eto.Drawing.IconFrame>, Eto.Drawing.Icon>, Eto.Drawing.Icon.IHandler
    {
        public virtual void Create(global::System.IO.Stream @stream) { Create(new[] { new global::Eto.Drawing.IconFrame(1, new global::Eto.Drawing.Bitmap(stream)) }); }
        public virtual void Create(global::System.String @fileName) { Create(new[] { new global::Eto.Drawing.IconFrame(1, new global::Eto.Drawing.Bitmap(fileName)) }); }
        public virtual void Create(global::System.Collections.Generic.IEnumerable<global::Eto.Drawing.IconFrame> @frames) { Control = new global::System.Collections.Generic.List<global::Eto.Drawing.IconFrame>(frames); }
        public virtual global::System.Collections.Generic.IEnumerable<global::Eto.Drawing.IconFrame> Frames => Control;
        public virtual global::Eto.Drawing.Size Size => Control.Count == 0 ? default : Control[0].Size;
    }
}
