/*
 * A typed contract value, with a list of included contracts that each hold only a value.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.DataHubConnector.Catalog
{
    public class Contract
    {
        public string Type { get; set; }

        public string Value { get; set; }

        public List<IncludedContract> Includes { get; set; }
    }
}
