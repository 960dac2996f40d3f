using Zenranix.Common;

namespace Zenranix.Modeler.DataHubConnector.Catalog
{
    /// <summary>
    /// Environment a service or endpoint is deployed to, as the catalog returns it: its name, id and
    /// type ("production", "non-production" or "sandbox").
    /// </summary>
    public class Environment
    {
        [UsedImplicitly]
        public string Name { get; set; }

        [UsedImplicitly]
        public string UUID { get; set; }

        [UsedImplicitly]
        public string Type { get; set; }
    }
}
