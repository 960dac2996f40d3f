/*
 * Supplies a code verifier and derives the code challenge that goes into an authorize request.
 */
namespace Zenranix.Modeler.UserManagement
{
    public interface IPkceGenerator
    {
        string CodeVerifier { get; }

        string GetCodeChallenge(string codeVerifier);
    }
}
