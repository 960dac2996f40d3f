/*
 * Gives the shape of the repository-list JSON that TeamServerRepositoryService reads: an array of
 * repository items, each with a type, URL, hosted flag and project details, plus a pair of cursor
 * strings.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.VersionControl.TeamServer
{
    internal class GetRepositoriesResponse
    {
        public GetRepositoriesResponse.RepositoryItem[] Items { get; set; }

        public GetRepositoriesResponse.RepositoryCursor Cursors { get; set; }

        /// <summary>
        /// StringEnumConverter makes Newtonsoft.Json map this enum to and from its member names
        /// rather than numbers.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum RepositoryType
        {
            Svn,
            Git
        }

        public class RepositoryItem
        {
            public string ProjectId { get; set; }

            public RepositoryType Type { get; set; }

            public string Url { get; set; }

            public bool IsZenranixHosted { get; set; }

            public RepositoryItem.ProjectInformation ProjectInfo { get; set; }

            public class ProjectInformation
            {
                public string Name { get; set; }

                public string DeploymentURL { get; set; }

                public string Base64Thumbnail { get; set; }
            }
        }

        public class RepositoryCursor
        {
            public string First { get; set; }

            public string Last { get; set; }
        }
    }
}
