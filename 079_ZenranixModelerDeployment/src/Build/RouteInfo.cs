namespace Zenranix.Modeler.Deployment.Build
{
    /// <summary>
    /// One URL path prefix that the app handles (pages, REST, OData, web services, their
    /// documentation), as reported by an IRouteInfoProvider.
    /// </summary>
    public class RouteInfo
    {
        public RouteInfo(string path, bool isActive = true, bool allowJumpFilesForm = false)
        {
            Path = path;
            IsActive = isActive;
            AllowJumpFilesForm = allowJumpFilesForm;
        }

        /// <summary>
        /// The path prefix, with a leading and a trailing slash, e.g. "/odata/".
        /// </summary>
        public string Path { get; }

        /// <summary>
        /// Whether the app currently has anything behind this route.
        /// </summary>
        public bool IsActive { get; }

        public bool AllowJumpFilesForm { get; }
    }
}
