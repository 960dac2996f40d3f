/*
 * An item that holds its own items and links, so item trees can nest to any depth.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.DataHubConnector.Catalog
{
    public class DataSourceItem : Item
    {
        public List<Link> Links { get; set; }

        public int TotalItems { get; set; }

        public List<Item> Items { get; set; }
    }
}
