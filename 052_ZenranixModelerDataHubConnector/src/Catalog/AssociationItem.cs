/*
 * A catalog item that points to another data source and gives its multiplicity.
 */
namespace Zenranix.Modeler.DataHubConnector.Catalog
{
    public class AssociationItem : Item
    {
        public string ReferencedDataSource { get; set; }
        
        public MultiplicityEnum Multiplicity { get; set; }
    }
}
