/*
 * Header authentication choices: none, username and password, or custom, each with a display
 * description.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
    public enum HeaderAuthentication
    {
        [Description("No authentication")] None,
        [Description("Username and password")] UsernamePassword,
        [Description("Custom authentication")] Custom
    }
}
