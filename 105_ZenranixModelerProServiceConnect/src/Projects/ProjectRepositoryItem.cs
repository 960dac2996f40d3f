/*
 * Describes one project repository as the project list returns it, bound by property name because
 * no JSON attributes are present: its id, type, address, a hosting flag and optional nested
 * project details.
 */
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Sprintr.Api;

namespace Zenranix.Modeler.ProServiceConnector.Projects
{
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Serializable class")]
    public class ProjectRepositoryItem
    {
        public string? ProjectId { get; set; }
        public RepositoryType Type { get; set; }
        public string? Url { get; set; }
        public bool IsZenranixHosted { get; set; }
        /// <summary>
        /// May be null, so readers must check it before reading the name, deployment address or
        /// thumbnail.
        /// </summary>
        public ProjectInformation? ProjectInfo { get; set; }

        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Serializable class")]
        public class ProjectInformation
        {
            public string? Name { get; set; }
            public string? DeploymentURL { get; set; }
            public string? Base64Thumbnail { get; set; }
        }
    }
}
