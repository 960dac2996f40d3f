/*
 * Root of the dependencies file: schema version, app name, and the published and consumed lists,
 * which start empty and are filled in place.
 */
namespace Zenranix.Modeler.DataHub.Dependencies
{
    using System.Collections.Generic;

    public class ServiceDependencies
    {
        public string SchemaVersion { get; set; }

        public string AppName { get; set; }

        public List<PublishedDependency> Published { get; } = new List<PublishedDependency>();

        public List<ConsumedDependency> Consumed { get; } = new List<ConsumedDependency>();
    }
}
