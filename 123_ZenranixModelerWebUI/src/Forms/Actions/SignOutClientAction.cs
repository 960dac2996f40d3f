using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    /// <summary>
    /// Signs the current user out of the app (what the old logout button did).
    /// </summary>
    [ModelClass("Forms", "SignOutClientAction", SdkName = "Pages$SignOutClientAction")]
    [UIName("Sign out")]
    public sealed class SignOutClientAction : ClientAction
    {
        public SignOutClientAction(IActionContainer container) : base(container)
        {
        }

        protected override string ActionType => "signOut";
    }
}
