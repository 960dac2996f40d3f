/*
 * One consumed service in the dependency file: name, version, service type, a constant, and the
 * published items it uses.
 */
namespace Zenranix.Modeler.DataHub.Dependencies
{
    using System.Collections.Generic;

    public class ConsumedDependency
    {
        public string Name { get; set; }

        public string Version { get; set; }

        public ServiceType ServiceType { get; set; }

        public List<PublishedItem> Uses { get; } = new List<PublishedItem>();

        public string Constant { get; set; }
    }
}
