/*
 * Hosting choices for a project: Team Server, a private server, or local disk only.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.VersionControl
{
    public enum VersionControlType
    {
        [Description("Zenranix Team Server")]
        TeamServer,

        PrivateServer,

        [Description("Locally on disk")]
        None
    }
}
