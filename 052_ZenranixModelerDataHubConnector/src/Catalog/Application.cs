/*
 * Describes an application in the catalog: name, identifier, type, icon, an optional description
 * and repository location, and optional business and technical owners. Data and
 * GetEndpointsResponse both refer to it.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.DataHubConnector.Catalog
{
    public class Application
    {
        [UsedImplicitly]
        public string Name { get; set; }

        [UsedImplicitly]
        public string Uuid { get; set; }

        [UsedImplicitly]
        public string Type { get; set; }

        [UsedImplicitly]
        [CanBeNull]
        public string Description { get; set; }

        [UsedImplicitly]
        public string Icon { get; set; }

        [UsedImplicitly]
        [CanBeNull]
        public string RepositoryLocation { get; set; }

        [UsedImplicitly]
        [CanBeNull]
        public Owner BusinessOwner { get; set; }

        [UsedImplicitly]
        [CanBeNull]
        public Owner TechnicalOwner { get; set; }
    }
}
