/*
 * Records the last input control reported as focused, then calls the optional callback so other
 * code can react to the change.
 */
using System;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Focus
{
    public static class FocusUtil
    {
        public static Action InputControlGotFocused { get; set; }

        public static Control LastFocusedInputControl { get; private set; }

        public static void OnTextControlGotFocus(Control control)
        {
            LastFocusedInputControl = control;
            InputControlGotFocused?.Invoke();
        }
    }
}
