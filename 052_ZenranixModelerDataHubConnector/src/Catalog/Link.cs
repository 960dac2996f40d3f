/*
 * A link with a relation name and a target href, used across catalog objects.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.DataHubConnector.Catalog
{
    public class Link
    {
        [UsedImplicitly]
        public string Rel { get; set; }

        [UsedImplicitly]
        public string Href { get; set; }
    }
}
