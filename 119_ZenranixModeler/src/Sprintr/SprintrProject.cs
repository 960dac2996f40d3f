/*
 * Immutable project record that the connector builds from portal responses. Equality and hashing
 * depend only on ProjectID, and RepositoryType is derived from the version control system.
 */
namespace Zenranix.Modeler.Sprintr
{
    using Zenranix.Modeler.SprintrConnector;
    using Zenranix.Modeler.SprintrConnector.Features;
    using System.Collections.Generic;
    using System.Linq;
    using Zenranix.Modeler.Core.VersionControl;

    public class SprintrProject : ISprintrProject
    {
        public SprintrProject(string projectID, string name, string teamServerLocation, string base64Image, bool externalTeamServer, IEnumerable<IFeature> features, string deploymentUrl, VersionControlSystem versionControlSystem)
        {
            ProjectID = projectID;
            Name = name;
            // Adds a trailing slash when it is missing, for example "svn/app" becomes "svn/app/",
            // so the connector's IsBaseOf lookup treats the location as a folder.
            TeamServerLocation = teamServerLocation.EndsWith("/") ? teamServerLocation : teamServerLocation + "/";
            Base64Image = base64Image;
            ExternalTeamServer = externalTeamServer;
            Features = features;
            DeploymentURL = deploymentUrl;
            VersionControlSystem = versionControlSystem;
        }
        
        public string ProjectID { get; }

        public string Name { get; }

        public IEnumerable<IFeature> Features { get; }

        public string DeploymentURL { get; }

        public VersionControlSystem VersionControlSystem { get; }

        public string TeamServerLocation { get; }

        public string Base64Image { get; }

        public bool ExternalTeamServer { get; }

        string Api.ISprintrProject.DeploymentUrl => DeploymentURL;

        public Api.RepositoryType RepositoryType =>
            VersionControlSystem == VersionControlSystem.Git ? Api.RepositoryType.Git : Api.RepositoryType.Svn;

        // A portal project is never on a private platform (the API project's default).
        public bool IsPrivateZenranixPlatform => false;

        public T GetFeature<T>() where T: IFeature
        {
            // Returns the first feature of type T, or null when there is none; the connector
            // passes a deferred sequence, so the features are parsed again on each call.
            return this.Features.OfType<T>().FirstOrDefault();
        }

        private bool Equals(SprintrProject other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Projects are equal when their ProjectIDs are equal; name, location and features are
            // ignored.
            return Equals(other.ProjectID, ProjectID);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact type check, so an instance of a subclass never equals a SprintrProject.
            if (obj.GetType() != typeof(SprintrProject))
            {
                return false;
            }

            return Equals((SprintrProject)obj);
        }

        public override int GetHashCode()
        {
            // A null ProjectID hashes to 0, consistent with Equals treating two null IDs as equal.
            return ProjectID?.GetHashCode() ?? 0;
        }
    }
}
