/*
 * Root of the dependencies document; the published and consumed lists are get-only and start
 * empty, so callers add to them instead of replacing them.
 */
using System.Collections.Generic;
using Zenranix.Modeler.DataHub.Dependencies;

namespace Zenranix.Modeler.Integration.Dependencies
{
    public class ServiceDependencies
    {
        public string SchemaVersion { get; set; }
        public string AppName { get; set; }

        public List<PublishedDependency> Published { get; } = new List<PublishedDependency>();
        public List<ConsumedDependency> Consumed { get; } = new List<ConsumedDependency>();
    }
}
