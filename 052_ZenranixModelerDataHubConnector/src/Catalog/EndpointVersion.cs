/*
 * A version number, publish date and optional description, plus the endpoints published at that
 * version.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;

namespace Zenranix.Modeler.DataHubConnector.Catalog
{
    public class EndpointVersion
    {
        [UsedImplicitly]
        public string Version { get; set; }

        [UsedImplicitly]
        public DateTime PublishDate { get; set; }

        [UsedImplicitly]
        [CanBeNull]
        public string Description { get; set; }

        /// <summary>
        /// Starts as an empty list, so it stays non-null when the JSON leaves it out.
        /// </summary>
        [UsedImplicitly]
        public List<Endpoint> Endpoints { get; set; } = new List<Endpoint>();
    }
}
