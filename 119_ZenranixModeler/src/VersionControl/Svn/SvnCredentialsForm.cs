/*
 * Sign-in dialog spec that edits one SvnCredentials in place. The text boxes bind directly to the
 * wrapped NetworkCredential, and the radio buttons bind to StoreCredentials. After the dialog
 * closes, the caller reads the entered values from SvnCredentials.
 */
using System.Collections.Generic;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Svn
{
    internal class SvnCredentialsForm : DefaultFormSpec
    {
        public SvnCredentialsForm(string userName)
        {
            SvnCredentials = new SvnCredentials(userName);
        }

        public SvnCredentials SvnCredentials { get; }

        public override string Title => "Sign In";

        public override int Width => 500;

        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            yield return new OkButton("Sign in", true, false, true, true);
            yield return new CancelButton("Cancel", true, false, true, false);
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var networkCredential = SvnCredentials.Credentials;
            
            // When a user name is prefilled, focus starts in the password box; otherwise it starts
            // in the username box.
            var hasUserName = !string.IsNullOrEmpty(networkCredential.UserName);

            grp.AddLabel("Please enter the username and password for the version control server.");

            // Validators return null for an acceptable value and an error message otherwise.
            grp.AddTextBox("Username")
               .Get(() => networkCredential.UserName)
               .Set(v => networkCredential.UserName = v)
               .Focused(!hasUserName)
               .Validate(() => !string.IsNullOrEmpty(networkCredential.UserName) ? null : Validation.LegacyFromString(ValidationType.Error, "Please enter a user name."));

            // The box sets SecurePassword, while the check reads the plain Password of the same
            // credential.
            grp.AddPasswordTextBox("Password")
               .Get(() => networkCredential.SecurePassword)
               .Set(v => networkCredential.SecurePassword = v)
               .Focused(hasUserName)
               .Validate(() => !string.IsNullOrEmpty(networkCredential.Password) ? null : Validation.LegacyFromString(ValidationType.Error, "Please enter a password."));

            // Stores credentials for authentication.
            grp.AddRadioButtonsBool("Keep me signed in", "Yes", "No")
               .Get(() => SvnCredentials.StoreCredentials)
               .Set(v => SvnCredentials.StoreCredentials = v);
        }
    }
}
