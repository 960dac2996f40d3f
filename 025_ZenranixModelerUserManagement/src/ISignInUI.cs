/*
 * Entry points for signing in, either silently from stored tokens or through the sign-in form.
 */
using System.Threading.Tasks;

namespace Zenranix.Modeler.UserManagement
{
    public interface ISignInUI
    {
        Task<bool> SignInUsingStoredTokensAsync();
        void ShowSignInForm();
    }
}
