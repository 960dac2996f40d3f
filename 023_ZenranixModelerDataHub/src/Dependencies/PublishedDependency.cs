namespace Zenranix.Modeler.DataHub.Dependencies
{
    using System.Collections.Generic;

    /// <summary>
    /// One entry in the published list. Contracts and Security are always present, since they are
    /// created with the object and have no setter.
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
        public ServiceSecurity Security { get; } = new ServiceSecurity();
    }
}
