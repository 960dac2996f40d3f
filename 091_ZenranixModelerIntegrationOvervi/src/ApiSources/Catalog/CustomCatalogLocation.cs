/*
 * Defines a hidden command-line option that takes a value. CatalogClientFactory reads this option
 * and prefers it over the configured catalog endpoint.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.IntegrationOverview.ApiSources.Catalog
{
    [Service]
    public class CustomCatalogLocation : IOptionDefinition
    {
        public string Name => "custom-catalog-location";
        public string Description => "Sets the location of the catalog.";
        public bool TakesValue => true;
        public bool IsHidden => true;
    }
}
