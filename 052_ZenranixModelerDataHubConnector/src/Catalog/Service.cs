/*
 * A service's name, contract type and links, as referenced from ServiceDetails.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.DataHubConnector.Catalog
{
    public class Service
    {
        public string Name { get; set; }

        public string ContractType { get; set; }

        public List<Link> Links { get; set; }
    }
}
