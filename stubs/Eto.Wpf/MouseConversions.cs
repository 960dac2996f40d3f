// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): WPF mouse events as Eto mouse events.
using System.Windows;
using System.Windows.Input;

namespace Eto.Wpf
{
    public static class MouseConversions
    {
        /// <summary>
        /// The Eto mouse event for a WPF button event: the button that changed (when buttonState
        /// says it is pressed), the keyboard modifiers held, and the position relative to control.
        /// </summary>
        public static Eto.Forms.MouseEventArgs ToEto(this MouseButtonEventArgs e, IInputElement control, MouseButtonState buttonState = MouseButtonState.Pressed)
        {
            var buttons = Eto.Forms.MouseButtons.None;
            if (e.ButtonState == buttonState)
            {
                switch (e.ChangedButton)
                {
                    case MouseButton.Left: buttons = Eto.Forms.MouseButtons.Primary; break;
                    case MouseButton.Right: buttons = Eto.Forms.MouseButtons.Alternate; break;
                    case MouseButton.Middle: buttons = Eto.Forms.MouseButtons.Middle; break;
                }
            }
            return new Eto.Forms.MouseEventArgs(buttons, HeldModifiers(), e.GetPosition(control).ToEto());
        }

        /// <summary>
        /// The Eto mouse event for a WPF mouse event: the buttons that are in buttonState, the
        /// keyboard modifiers held, and the position relative to control.
        /// </summary>
        public static Eto.Forms.MouseEventArgs ToEto(this MouseEventArgs e, IInputElement control, MouseButtonState buttonState = MouseButtonState.Pressed)
        {
            var buttons = Eto.Forms.MouseButtons.None;
            if (e.LeftButton == buttonState) buttons |= Eto.Forms.MouseButtons.Primary;
            if (e.RightButton == buttonState) buttons |= Eto.Forms.MouseButtons.Alternate;
            if (e.MiddleButton == buttonState) buttons |= Eto.Forms.MouseButtons.Middle;
            return new Eto.Forms.MouseEventArgs(buttons, HeldModifiers(), e.GetPosition(control).ToEto());
        }

        internal static Eto.Forms.Keys HeldModifiers()
        {
            var modifiers = Eto.Forms.Keys.None;
            var held = Keyboard.Modifiers;
            if ((held & ModifierKeys.Shift) != 0) modifiers |= Eto.Forms.Keys.Shift;
            if ((held & ModifierKeys.Control) != 0) modifiers |= Eto.Forms.Keys.Control;
            if ((held & ModifierKeys.Alt) != 0) modifiers |= Eto.Forms.Keys.Alt;
            if ((held & ModifierKeys.Windows) != 0) modifiers |= Eto.Forms.Keys.Application;
            return modifiers;
        }
    }
}
