/*
 * Where a project is kept: a new or existing server project, a private server, or local disk.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.ProjectHandling
{
    public enum ProjectType
    {
        [Description("New Zenranix Team Server")]
        NewTeamServer,

        [Description("Existing Zenranix Team Server")]
        ExistingTeamServer,

        /// <summary>
        /// The only member without a Description attribute.
        /// </summary>
        PrivateServer,

        [Description("Locally on disk")]
        LocalApp
    }
}
