/*
 * The response for an endpoints query: name, description, contract type, owning application and
 * the list of versions.
 */
using System.Collections.Generic;
using Zenranix.Common;

namespace Zenranix.Modeler.DataHubConnector.Catalog
{
    public class GetEndpointsResponse
    {
        [UsedImplicitly]
        public string Name { get; set; }

        [UsedImplicitly]
        public string Description { get; set; }

        [UsedImplicitly]
        public string ContractType { get; set; }

        /// <summary>
        /// Starts empty, so a response with no versions can still be looped over without a null
        /// check.
        /// </summary>
        [UsedImplicitly]
        public List<EndpointVersion> Versions { get; set; } = new List<EndpointVersion>();

        [UsedImplicitly]
        public Application Application { get; set; }
    }
}
