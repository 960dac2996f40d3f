/*
 * Defines the hidden command-line option custom-catalog-location, which takes a value;
 * CatalogClientFactory reads it as an endpoint override.
 */
namespace Zenranix.Modeler.DataHub.Catalog
{
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Utility.CommandLine;

    [Service]
    internal class CustomCatalogLocation : IOptionDefinition
    {
        public string Name => "custom-catalog-location";
        public string Description => "Sets the location of the catalog.";
        public bool TakesValue => true;
        public bool IsHidden => true;
    }
}
