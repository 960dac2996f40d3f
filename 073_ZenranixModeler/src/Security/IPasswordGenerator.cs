/*
 * Produces a password string from the password policy settings, which must not be null.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.Security
{
    public interface IPasswordGenerator
    {
        string Generate([NotNull] PasswordPolicySettings settings);
    }
}
