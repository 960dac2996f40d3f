/*
 * Shows the sign-in form prefilled with a user name. It returns the entered credentials only when
 * the dialog outcome is true; otherwise it returns null.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Svn
{
    [Service]
    internal class SvnAuthenticationUI : ISvnAuthenticationUI
    {
        public SvnCredentials ShowSvnCredentialsForm(string userName)
        {
            var form = new SvnCredentialsForm(userName);
            var dialogOutcome = DialogUtils.ShowDialog(form);
            return dialogOutcome && form.SvnCredentials != null ? form.SvnCredentials : null;
        }
    }
}
