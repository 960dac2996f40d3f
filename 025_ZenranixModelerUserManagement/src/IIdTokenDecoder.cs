/*
 * Contract for decoding an ID token held in a secure string, using an SSO context.
 */
using System.Security;
using Zenranix.Common;

namespace Zenranix.Modeler.UserManagement
{
    internal interface IIdTokenDecoder
    {
        SecureString Decode([NotNull] SecureString idToken, [NotNull] ISsoContext ssoContext);
    }
}
