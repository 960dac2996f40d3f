/*
 * Authentication choices for a header: none, username and password, or custom. Each choice has a
 * display description.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Integration.WebServices
{
    public enum HeaderAuthentication
    {
        [Description("No authentication")]
        None,

        [Description("Username and password")]
        UsernamePassword,

        [Description("Custom authentication")]
        Custom
    }
}
