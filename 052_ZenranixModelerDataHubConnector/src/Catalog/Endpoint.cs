/*
 * One published endpoint: its identifier, connection count, last update time, security
 * classification, environment and related links. EndpointVersion groups these.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;

namespace Zenranix.Modeler.DataHubConnector.Catalog
{
    public class Endpoint
    {
        [UsedImplicitly]
        public string Uuid { get; set; }

        [UsedImplicitly]
        public int Connections { get; set; }

        [UsedImplicitly]
        public DateTime LastUpdated { get; set; }

        [UsedImplicitly]
        public string SecurityClassification { get; set; }

        [UsedImplicitly]
        public Environment Environment { get; set; }

        [UsedImplicitly]
        public List<Link> Links { get; set; }
    }
}
