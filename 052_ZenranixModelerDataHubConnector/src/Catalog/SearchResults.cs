/*
 * One page of catalog search results: data entries, links, limit, last identifier and total count.
 */
using System.Collections.Generic;
using Zenranix.Common;

namespace Zenranix.Modeler.DataHubConnector.Catalog
{
    public class SearchResults
    {
        /// <summary>
        /// Builds a new instance on every access, with null lists and zero counts.
        /// </summary>
        public static SearchResults Empty => new SearchResults();
        public List<Data> Data { get; set; }
        public List<Link> Links { get; set; }
        public int Limit { get; set; }
        [CanBeNull]
        public string LastId { get; set; }

        public int TotalResults { get; set; }
    }
}
