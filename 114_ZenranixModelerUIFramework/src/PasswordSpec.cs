/*
 * Property spec for a SecureString password. It shows a plain TextBox when the password is meant
 * to be visible, or an ExtendedPasswordBox that masks it. Every override checks the same
 * showPassword flag to cast the control, so the flag and the control CreateTextControl made must
 * stay paired. Values are written to the control as plain text. Reading converts a visible box's
 * text, while a masked box hands back its SecureString directly.
 */
using System.Security;
using Eto.Forms;
using Zenranix.Modeler.Controls.TextBoxes;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework
{
    public class PasswordSpec : TextControlSpec<SecureString>
    {
        private readonly bool showPassword;

        /// <summary>
        /// Passing true to the base turns on rebuilding the surrounding contents after each stored
        /// change.
        /// </summary>
        public PasswordSpec(LocalizableString name, bool showPassword) : base(name, true)
        {
            this.showPassword = showPassword;
        }

        protected override TextControl CreateTextControl()
        {
            if (showPassword)
            {
                // AutoSelectMode.Always selects the whole visible password when the box takes
                // focus.
                return new TextBox { ID = Name, AutoSelectMode = AutoSelectMode.Always };
            }

            return new ExtendedPasswordBox{ ID = Name };
        }

        protected override void SelectAll(TextControl textControl)
        {
            if (showPassword)
            {
                ((TextBox) textControl).SelectAll();
            }
            else
            {
                ((ExtendedPasswordBox) textControl).SelectAll();
            }
        }

        protected override void SetEditability(TextControl textControl, bool isEditable)
        {
            if (showPassword)
            {
                TextBox textBox = (TextBox)textControl;
                // A visible box goes read-only and stays selectable, while a masked box is
                // disabled instead.
                textBox.ReadOnly = !isEditable;
                TextBoxStyling.SetReadOnlyBackgroundColor(textBox, isEditable);
            }
            else
            {
                ExtendedPasswordBox passwordBox = (ExtendedPasswordBox) textControl;
                passwordBox.Enabled = isEditable;
                TextBoxStyling.SetReadOnlyBackgroundColor(passwordBox, isEditable);
            }
        }

        protected override bool ValueEquals(SecureString first, SecureString second)
        {
            return first.IsEqualTo(second);
        }

        protected override SecureString GetControlValue(TextControl textControl)
        {
            if (showPassword)
            {
                // The visible text passes through a plain string before it becomes a SecureString.
                return textControl.Text.ToSecureString();
            }
            return ((ExtendedPasswordBox) textControl).SecurePassword;
        }

        protected override void SetControlValue(TextControl textControl, SecureString value)
        {
            textControl.Text = value.ToUnsecuredString();
        }

        protected override PropertyKind Kind => PropertyKind.Password;

        protected override bool InnerEquals(PropertySpec<SecureString> otherPropertySpec)
        {
            // Only the show/mask flag is compared, so switching it yields a spec that does not
            // match and thus a different control type.
            return otherPropertySpec is PasswordSpec passwordSpec && passwordSpec.showPassword == this.showPassword;
        }
    }
}
