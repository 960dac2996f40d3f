namespace Zenranix.Modeler.DataHub.Dependencies
{
    using System.Collections.Generic;
    using Zenranix.Modeler.Integration.Dependencies;

    /// <summary>
    /// One entry in the published list. Contracts and Security start present, created with the
    /// object; a builder may replace Security with the one it works out.
    /// </summary>
    public class PublishedDependency
    {
        public string Name { get; set; }

        public string Version { get; set; }

        public string Path { get; set; }

        public string Summary { get; set; }

        public string Description { get; set; }

        public ServiceType ServiceType { get; set; }

        public List<DependencyContract> Contracts { get; } = new List<DependencyContract>();
        public ServiceSecurity Security { get; set; } = new ServiceSecurity();
    }
}
