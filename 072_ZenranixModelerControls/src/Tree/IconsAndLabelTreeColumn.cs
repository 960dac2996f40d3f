/*
 * Cell-based tree column with no header and no editing that forwards the platform handler's mouse
 * events to a tree mouse handler. Init wires the handler's five mouse events to the matching
 * callbacks. Every event passes through InvokeMouseAction, which on macOS rewrites the event
 * location through the mouse handler before forwarding it. On macOS the constructor also stretches
 * the column so that hover events keep arriving.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Internationalization;
using System;
using System.Runtime.InteropServices;

namespace Zenranix.Modeler.Controls.Tree
{
    /// <summary>
    /// The attribute lets Eto create the platform handler that implements the nested interface, and
    /// the Handler property casts to that interface.
    /// </summary>
    [Handler(typeof(IconsAndLabelTreeColumn.IIconsAndLabelTreeColumnHandler))]
    public class IconsAndLabelTreeColumn : Cell, ITreeColumn
    {
        #region Properties

        public LocalizableString HeaderText => LocalizableString.Empty;
        public bool Resizable { get; set; } = false;
        public bool Editable => false;

        public TreeColumnWidth Width { get; set; }

        private IIconsAndLabelTreeColumnHandler Handler => (IIconsAndLabelTreeColumnHandler)base.Handler;

        public Func<bool> GetVisibility { get; set; } = () => true;

        #endregion

        private ITreeControlMouseHandler mouseHandler;

        public IconsAndLabelTreeColumn()
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                // As on Windows, when Width is not specified, the column will be the width of its contents.
                // But OnMouseMove handler does not trigger on macOS if the mouse hovers a tree item with a column that spans beyond the control
                Width = TreeColumnWidth.Stretch();
            }
        }

        /// <summary>
        /// Each call adds another set of subscriptions, so calling it twice delivers every mouse
        /// event twice, and events raised before the first call reach no callback.
        /// </summary>
        public void Init(ITreeControlMouseHandler _mouseHandler)
        {
            mouseHandler = _mouseHandler;
            Handler.MouseMove += (s, e) => InvokeMouseAction(s, e, mouseHandler.OnTreeItemMouseMove);
            Handler.MouseLeave += (s, e) => InvokeMouseAction(s, e, mouseHandler.OnTreeItemMouseLeave);
            Handler.MouseDown += (s, e) => InvokeMouseAction(s, e, mouseHandler.OnTreeItemMouseDown);
            Handler.MouseUp += (s, e) => InvokeMouseAction(s, e, mouseHandler.OnTreeItemMouseUp);
            Handler.MouseDoubleClick += (s, e) => InvokeMouseAction(s, e, mouseHandler.OnTreeItemMouseDoubleClick);
        }

        private void InvokeMouseAction(object s, MouseEventArgs e, Action<MouseEventArgs> action)
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                // Only the position is replaced; buttons, modifiers, delta and pressure are copied
                // from the original event.
                var location = mouseHandler.TransformEventLocation(s, e);
                action(new MouseEventArgs(e.Buttons, e.Modifiers, location, e.Delta, e.Pressure));
                return;
            }
            action(e);
        }

        public interface IIconsAndLabelTreeColumnHandler
        {
            event EventHandler<MouseEventArgs> MouseMove;
            event EventHandler<MouseEventArgs> MouseLeave;
            event EventHandler<MouseEventArgs> MouseDown;
            event EventHandler<MouseEventArgs> MouseUp;
            event EventHandler<MouseEventArgs> MouseDoubleClick;
        }
    }
}
