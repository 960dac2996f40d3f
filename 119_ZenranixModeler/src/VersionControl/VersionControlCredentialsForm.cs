/*
 * Asks the user for version control credentials in a dialog. VersionControlAuthenticationUI builds
 * the form with a prefilled user name and the repository address, then shows it. It returns the
 * form's credential object when the dialog reports acceptance, and null otherwise. The form's
 * username, password and keep-signed-in controls write through Set callbacks into that same
 * object, so it holds the user's entries once the dialog closes. The keep-signed-in choice appears
 * only when saving is allowed.
 */
using System.Security;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    internal class VersionControlAuthenticationUI : IVersionControlAuthenticationUI
    {
        public VersionControlCredentials AskForCredentials(string userName, string repositoryUrl, bool canSaveCredentials)
        {
            var dialog = new VersionControlCredentialsForm(userName, repositoryUrl, canSaveCredentials);
            // The returned object is the same Credentials instance the form's bindings edited.
            if (DialogUtils.ShowEtoDialog(dialog))
            {
                return dialog.Credentials;
            }

            return null;
        }
    }

    internal class VersionControlCredentialsForm : DefaultFormSpec
    {
        private readonly bool canSaveCredentials;
        private readonly string repositoryUrl;

        public VersionControlCredentialsForm(string userName, string repositoryUrl, bool canSaveCredentials)
        {
            this.canSaveCredentials = canSaveCredentials;
            this.repositoryUrl = repositoryUrl;

            Credentials = new VersionControlCredentials(userName);
        }

        public VersionControlCredentials Credentials { get; }

        public override string Title => "Sign In";

        public override int Width => 500;

        public override string OkButtonCaption => "Sign in";

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var networkCredential = Credentials.Credentials;
            // Chooses initial focus. An empty prefilled name focuses the username box; otherwise
            // focus goes to the password box.
            var alreadyTypedUserName = !string.IsNullOrEmpty(networkCredential.UserName);

            grp.AddLabel("Please enter the username and password for the version control server.").Margin(10, null, 15);

            // No Set callback is bound, so the address is only shown and never written back.
            grp.AddTextBox("App repository address")
               .Get(() => repositoryUrl);

            grp.AddTextBox("Username")
               .Get(() => networkCredential.UserName)
               .Set(v => networkCredential.UserName = v)
               .Focused(!alreadyTypedUserName)
               .Validate(() => string.IsNullOrEmpty(networkCredential.UserName) ? Validation.FromString(ValidationType.Error, "Please enter a user name.") : null);

            // The box binds SecurePassword while validation checks Password, and an empty password
            // is reported as an error.
            grp.AddPasswordTextBox("Password")
               .Get(() => networkCredential.SecurePassword)
               .Set(v => networkCredential.SecurePassword = v)
               .Focused(alreadyTypedUserName)
               .Validate(() => string.IsNullOrEmpty(networkCredential.Password) ? Validation.FromString(ValidationType.Error, "Please enter a password.") : null)
               .Margin(null, null, 10);

            // Without save permission the keep-signed-in choice is omitted, and StoreCredentials
            // keeps whatever value it was constructed with.
            if (!canSaveCredentials)
                return;

            grp.AddRadioButtonsBool("Keep me signed in", "Yes", "No")
               .Get(() => Credentials.StoreCredentials)
               .Set(v => Credentials.StoreCredentials = v);
        }
    }
}
