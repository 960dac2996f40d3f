/*
 * Lists the authentication choices, each with a display description.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
    public enum AuthenticationType
    {
        [Description("No authentication")] None,

        [Description("Basic authentication")] Basic,
    }
}
