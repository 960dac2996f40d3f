using System;
using System.Collections.Generic;
using System.Net;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Written from its callers (the WSDL source selector and the OData metadata readers): each
    /// import gets its own prompt, so what is remembered lasts for that import only.
    /// </summary>
    [Service]
    public class AskForCredentialsFactory : IAskForCredentialsFactory
    {
        private readonly IDialogManager dialogManager;

        public AskForCredentialsFactory(IDialogManager dialogManager)
        {
            this.dialogManager = dialogManager;
        }

        public IAskForCredentials Create()
        {
            return new AskForCredentials(dialogManager);
        }
    }

    /// <summary>
    /// Asks the user in a sign-in dialog every time; credentials remembered for the same server and
    /// realm only fill the dialog in. No value when the dialog is cancelled.
    /// </summary>
    internal class AskForCredentials : IAskForCredentials
    {
        private readonly IDialogManager dialogManager;
        private readonly Dictionary<(string server, string realm), UsernamePassword> remembered = new();

        public AskForCredentials(IDialogManager dialogManager)
        {
            this.dialogManager = dialogManager;
        }

        public Option<UsernamePassword> Ask(Uri uri, string realm, bool again = false)
        {
            remembered.TryGetValue(Key(uri, realm), out var known);
            var form = new AskForCredentialsForm(uri, realm, again, known);
            if (!dialogManager.ShowEtoDialog(form))
            {
                return Option.None;
            }

            return new UsernamePassword(form.Credential.UserName, form.Credential.Password);
        }

        public void Remember(Uri uri, string realm, UsernamePassword credentials)
        {
            remembered[Key(uri, realm)] = credentials;
        }

        // Documents referenced from one another on the same server share its sign-in.
        private static (string, string) Key(Uri uri, string realm) =>
            (uri.IsAbsoluteUri ? uri.GetLeftPart(UriPartial.Authority) : uri.ToString(), realm ?? string.Empty);
    }

    internal class AskForCredentialsForm : DefaultFormSpec
    {
        private readonly Uri uri;
        private readonly string realm;
        private readonly bool again;

        public AskForCredentialsForm(Uri uri, string realm, bool again, UsernamePassword known)
        {
            this.uri = uri;
            this.realm = realm;
            this.again = again;

            // The form edits this object in place and the caller reads it after OK.
            Credential = new NetworkCredential(known?.Username, known?.Password);
        }

        public NetworkCredential Credential { get; }

        public override string Title => "Sign In";

        public override int Width => 500;

        public override string OkButtonCaption => "Sign in";

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var hasUserName = !string.IsNullOrEmpty(Credential.UserName);

            grp.AddLabel(again
                ? "The username or password was not accepted. Please try again."
                : "The server requires a username and password.").Margin(10, null, 15);

            grp.AddTextBox("Address")
               .Get(() => uri.IsAbsoluteUri ? uri.GetLeftPart(UriPartial.Path) : uri.ToString());

            if (!string.IsNullOrEmpty(realm))
            {
                grp.AddTextBox("Realm")
                   .Get(() => realm);
            }

            grp.AddTextBox("Username")
               .Get(() => Credential.UserName)
               .Set(v => Credential.UserName = v)
               .Focused(!hasUserName)
               .Validate(() => string.IsNullOrEmpty(Credential.UserName) ? Validation.FromString(ValidationType.Error, "Please enter a user name.") : null);

            grp.AddPasswordTextBox("Password")
               .Get(() => Credential.SecurePassword)
               .Set(v => Credential.SecurePassword = v)
               .Focused(hasUserName)
               .Margin(null, null, 10);
        }
    }
}
