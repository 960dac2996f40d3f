/*
 * Hosts an ISignInControl in a dialog. The control is initialized with the dialog's screen and
 * becomes its content. When the dialog closes, the onClosed callback runs and the control is then
 * disposed.
 */
using System;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.UserManagement.Views
{
    internal class SignInMessageDialog : DialogBase, ISignInWindow
    {
        private readonly IDialogManager dialogManager;

        public override bool CanBeOwner => true;

        public override bool SendAnalyticsEventOnOpen => false;

        public SignInMessageDialog(IDialogManager dialogManager, ISignInControl content, Action onClosed)
        {
            this.dialogManager = dialogManager;
            this.Title = "Sign In";
            content.Initialize(this.Screen);
            // The control must also derive from Eto's Control, or this cast throws
            // InvalidCastException.
            this.Content = (Eto.Forms.Control)content;
            Closed += (s, e) =>
            {
                onClosed();
                this.Content?.Dispose();
                this.Content = null;
            };
        }

        public bool ShowDialog()
        {
            dialogManager.ShowEtoDialog(this);
            // Returns true no matter how the dialog ends.
            return true;
        }

        /// <summary>
        /// The dialog gives no result back, so cancelling closes it like any other close.
        /// </summary>
        public void Cancel()
        {
            Close();
        }
    }
}
