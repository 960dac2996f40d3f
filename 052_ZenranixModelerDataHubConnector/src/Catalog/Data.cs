/*
 * One data set entry in the catalog, as listed in SearchResults. It holds identity and version,
 * minimum version bounds, the connection count, the last update time, security details, the owning
 * application, tags, and its items with links.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;

namespace Zenranix.Modeler.DataHubConnector.Catalog
{
    public class Data
    {
        public string Uuid { get; set; }

        public string Name { get; set; }

        public string Version { get; set; }

        public string ContractType { get; set; }

        [CanBeNull]
        public string MinimumMxVersion { get; set; }

        [CanBeNull]
        public string MinimumRecommendedMxVersion { get; set; }

        public string Description { get; set; }

        public int Connections { get; set; }

        public DateTime LastUpdated { get; set; }

        public string SecurityClassification { get; set; }

        public SecurityScheme SecurityScheme { get; set; }

        public Environment Environment { get; set; }

        public Application Application { get; set; }

        public List<Tag> Tags { get; set; }

        public int TotalItems { get; set; }

        /// <summary>
        /// ItemConverter chooses each element's class from its Type text, so an entry with an
        /// unrecognized Type arrives as a null element.
        /// </summary>
        public List<Item> Items { get; set; }

        public List<Link> Links { get; set; }
    }
}
