/*
 * A themed button that runs an ICommand. Its handler reaches the button through one shared
 * callback, which executes the command with a null parameter and reports the button text as its
 * value. IsDefaultValue swaps the caption font and forces a redraw, and focus changes retint the
 * hover border.
 */
using Eto.Drawing;
using Eto;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Theming;
using System;


namespace Zenranix.Modeler.Controls.Buttons
{
    [Handler(typeof(IActionButtonHandler))]
    public partial class ActionButton : CustomStateButton
    {
        private bool isDefaultValue = true;

        public new interface ICallback : Drawable.ICallback
        {
            void OnInvoke(ActionButton toggleButton);
            string GetValue(ActionButton toggleButton);
        }

        public ActionButton(System.Windows.Input.ICommand command)
        {
            Command = command;
            Style = "ActionButtonDefaultStyle";
        }

        public bool IsDefaultValue
        {
            get => isDefaultValue;
            [UsedImplicitly]
            set
            {
                isDefaultValue = value;
                // True selects the normal font and false the semibold one; Invalidate then
                // repaints so the change shows at once.
                FormattedText.Font = isDefaultValue ? FontScheme.Normal12px : FontScheme.Semibold12px;
                Invalidate();
            }
        }

        protected override object GetCallback() => callback;

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // While focused, the hover border takes the focus color; losing focus restores the
            // mouse-over color.
            HoverState.BorderColor = ColorScheme.Controls.ActionButton.Border.Focus;
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            HoverState.BorderColor = ColorScheme.Controls.ActionButton.Border.MouseOver;
        }

        private static readonly object callback = new Callback();

        private class Callback : Drawable.Callback, ICallback
        {
            public void OnInvoke(ActionButton toggleButton) => toggleButton.Command.Execute(null);
            public string GetValue(ActionButton toggleButton) => toggleButton.Text;
        }
    }
}
