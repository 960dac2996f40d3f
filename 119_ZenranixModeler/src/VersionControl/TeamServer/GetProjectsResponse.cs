using Zenranix.Modeler.Sprintr.Api;

namespace Zenranix.Modeler.VersionControl.TeamServer;

/// <summary>
/// Represents the result of a get-projects request.
/// Contains the list and paging-cursor for the project items returned from Team-Server.
/// </summary>
internal class GetProjectsResponse
{
    /// <summary>
    /// Items holds one page; Cursors gives the First and Last markers used to request neighbouring
    /// pages.
    /// </summary>
    public ProjectRepositoryItem[] Items { get; set; }
    /// <summary>
    /// 	The cursors for paging. Should be built from the domain objects with `last`, `first` and `requested_limit` attribute
    /// </summary>
    public RepositoryCursor Cursors { get; set; }
    public class RepositoryCursor
    {
        /// <summary>
        /// 	[Required] Cursors for the first element point in a paged view.
        /// </summary>
        public string First { get; set; }

        /// <summary>
        /// 	[Required] Cursors for the last element in a paged view.
        /// </summary>
        public string Last { get; set; }
    }
}

/// <summary>
/// A project returned by TeamServer.
/// </summary>
public class ProjectRepositoryItem
{
    /// <summary>
    /// Bound by property name, as there are no JsonProperty attributes; renaming a property breaks
    /// matching with the response.
    /// </summary>
    public string ProjectId { get; set; }
    public RepositoryType Type { get; set; }
    public string Url { get; set; }
    public bool IsZenranixHosted { get; set; }
    public ProjectInformation ProjectInfo { get; set; }
        
    public class ProjectInformation
    {
        public string Name { get; set; }
        public string DeploymentURL { get; set; }
        public string Base64Thumbnail { get; set; }
    }
}
