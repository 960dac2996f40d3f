/*
 * Contract for the sign-in window, which exposes the redirect handler it was built around.
 */
namespace Zenranix.Modeler.UserManagement
{
    internal interface ISignInForm
    {
        AuthorizeRedirectHandler AuthorizeRedirectHandler { get; }

        void ShowDialog();
        void Close();
    }
}
