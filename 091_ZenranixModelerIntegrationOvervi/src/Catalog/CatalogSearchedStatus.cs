/*
 * Outcome of a catalog search (empty, non-empty or failure), with each value tagged by a lowercase
 * Description string.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.IntegrationOverview.Catalog
{
    public enum CatalogSearchedStatus
    {
        [Description("empty")]
        Empty,

        [Description("non_empty")]
        NonEmpty,

        [Description("failure")]
        Failure,
    }
}
