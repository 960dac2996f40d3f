/*
 * Contract for building a sign-in form around a given redirect handler.
 */
namespace Zenranix.Modeler.UserManagement
{
    internal interface ISignInFormFactory
    {
        ISignInForm CreateForm(AuthorizeRedirectHandler authorizeRedirectHandler);
    }
}
